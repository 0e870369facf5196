using System;
using System.IO;
using System.Xml;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// Resolver class for including files via path. The path have to be the directory of
    /// file doing the include call.
    /// </summary>
    public class MyXmlResolver : XmlUrlResolver
    {
        /// <summary>
        /// Path of the including file itself, not its folder.
        /// </summary>
        private readonly string _path;

        /// <summary>
        /// parameterized constructor
        /// </summary>
        /// <param name="path">
        /// The path where the file is located which should be resolved. The matching filename will
        /// be added.
        /// </param>
        public MyXmlResolver(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Resolve the given uri to the real location of the resource.
        /// </summary>
        /// <param name="absoluteUri">
        /// The absolute uri.
        /// </param>
        /// <param name="role">
        /// The role.
        /// </param>
        /// <param name="ofObjectToReturn">
        /// The of object to return.
        /// </param>
        /// <returns>
        /// The Stream.
        /// </returns>
        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            // Any other scheme throws instead of using the base resolver.
            if (absoluteUri.Scheme == "file")
            {
                return new FileStream(
                    Path.Combine(Path.GetDirectoryName(_path), Path.GetFileName(absoluteUri.LocalPath)), 
                    FileMode.Open,
                    FileAccess.Read, 
                    FileShare.Read);
            }

            throw new XmlException("Cannot resolve '" + absoluteUri + "': only file includes are supported.");
        }
    }
}
