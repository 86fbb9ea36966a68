using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// Represents a FieldLoaderBase object that finds fields with an attribute "<see cref="AttributeType">AttributeType</see>"
    /// and load it to a value of type "<see cref="T">T</see>".
    /// </summary>
    /// <typeparam name="T">The field value type to be loaded.</typeparam>
    /// <typeparam name="AttributeType">The field attribute type to search for.</typeparam>
    public abstract class FieldLoaderBase<T, AttributeType> where AttributeType : FieldAttribute
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FieldLoaderBase()
        {
            Extensions = new List<string>();
        }

        /// <summary>
        /// Finds fields with the specified attribute and loads it from files in the directory
        /// that has the specified path.
        /// </summary>
        /// <param name="directoryPath">The directory path.</param>
        /// <param name="holder">The object that has fields with the specified attribute.</param>
        public void Load(string directoryPath,
            object holder)
        {
            // Takes every public instance field and property; the attribute type is read below.
            foreach (MemberInfo memberInfo in holder.GetType().FindMembers(MemberTypes.Field | MemberTypes.Property,
                BindingFlags.Instance | BindingFlags.Public,
                (member, criteria) => true,
                null))
            {
                // fetch the member type
                Type memberType;
                switch (memberInfo.MemberType)
                {
                    case MemberTypes.Field:
                        memberType = ((FieldInfo)memberInfo).FieldType;
                        break;
                    case MemberTypes.Property:
                        PropertyInfo propertyInfo = (PropertyInfo)memberInfo;
                        // Read-only properties are skipped because the value cannot be set.
                        if (!propertyInfo.CanWrite)
                        {
                            continue;
                        }
                        memberType = propertyInfo.PropertyType;
                        break;
                    default:
                        continue;
                }
                // check if have specified attributes
                object[] attributeObjects = memberInfo.GetCustomAttributes(typeof(AttributeType),
                    true);
                List<AttributeType> attributes = new List<AttributeType>(attributeObjects.Length);
                foreach (Object attr in attributeObjects)
                {
                    attributes.Add((AttributeType)attr);
                }
                // get path
                string path = null;
                // The first attribute with a FileName wins; otherwise the member name with any
                // extension is used.
                foreach (AttributeType attribute in attributes)
                {
                    if (attribute.FileName != null)
                    {
                        path = attribute.FileName;
                        break;
                    }
                }
                // find field/property type match
                object loadResult = null;
                // Searches subdirectories too, so a name found in several places loads whichever
                // file is listed first.
                foreach (string filePath in Directory.GetFiles(directoryPath, path ?? (memberInfo.Name + ".*"), SearchOption.AllDirectories))
                {
                    // The path is lowercased first, so Extensions entries must be lowercase with a
                    // leading dot.
                    if (Extensions.Contains(Path.GetExtension(filePath.ToLowerInvariant())))
                    {
                        // the file is supported
                        // check the type match
                        if (memberType.IsAssignableFrom(typeof(T)))
                        {
                            // find a file match
                            loadResult = LoadFromFile(filePath, attributes);
                            break;
                        }
                        else
                            if (memberType.IsAssignableFrom(typeof(IList<T>)))
                            {
                                // find a file match
                                loadResult = LoadListFromFile(filePath, attributes);
                                break;
                            }
                        // Only the first file with a supported extension is considered; if its
                        // type does not match, the member is left unset.
                        break;
                    }
                }
                // set the field if found a file match
                if (loadResult != null)
                {
                    switch (memberInfo.MemberType)
                    {
                        case MemberTypes.Field:
                            ((FieldInfo)memberInfo).SetValue(holder, loadResult);
                            break;
                        case MemberTypes.Property:
                            ((PropertyInfo)memberInfo).SetValue(holder, loadResult, null);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a file with the specified attributes and returns the result.
        /// </summary>
        /// <param name="path">The path of the file to be loaded.</param>
        /// <param name="attributes">The attributes of the field of which value is the file to be loaded.</param>
        /// <returns>The result of loading the file.</returns>
        protected abstract T LoadFromFile(string path,
            IList<AttributeType> attributes);

        /// <summary>
        /// Loads a file with the specified attributes and returns the result.
        /// </summary>
        /// <param name="path">The path of the file to be loaded.</param>
        /// <param name="attributes">The attributes of the field of which value is the file to be loaded.</param>
        /// <returns>The result of loading the file.</returns>
        protected abstract IList<T> LoadListFromFile(string path,
            IList<AttributeType> attributes);

        /// <summary>
        /// Gets the extensions of the files to be loaded.
        /// </summary>
        public ICollection<string> Extensions { get; private set; }
    }
}
