using System.IO;

namespace Symedor.GameEngine.Util
{
    /// <summary>
    /// A loader is an object that loads a file from a stream and parses its contents.
    /// </summary>
    /// <typeparam name="T">The type of the load result.</typeparam>
    public abstract class LoaderBase<T>
    {
        /// <summary>
        /// Load the stream.
        /// </summary>
        /// <param name="stream">The input stream.</param>
        /// <returns>The result of loading the stream.</returns>
        public abstract T Load(Stream stream);

        /// <summary>
        /// Load the file.
        /// </summary>
        /// <param name="path">The path of the input file.</param>
        /// <returns>The result of loading the file.</returns>
        public T Load(string path)
        {
            // The stream is closed when Load returns or throws; the abstract Load must finish
            // reading before returning.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return Load(stream);
            }
        }
    }
}
