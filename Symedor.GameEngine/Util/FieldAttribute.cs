using System;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// Abstract attribute for a field that FieldLoaderBase will find and load.
    /// </summary>
    public class FieldAttribute : Attribute
    {
        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName { get; set; }
    }
}
