/*
 * Stand-in for the Xbox storage device (Microsoft.Xna.Framework.Storage), which MonoGame does not
 * have. The device is a folder: the one named by the STORAGE_ROOT environment variable, else
 * DataStream under the user's local application data. A container is a sub-folder of it, and its
 * files are plain files.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        string Root;

        StorageDevice(string theRoot)
        {
            Root = theRoot;
        }

        public bool IsConnected
        {
            get { return Directory.Exists(Root); }
        }

        /// <summary>
        /// Picks the saves folder beside the game; its callback runs like the Guide's.
        /// </summary>
        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Guide.Start(() =>
            {
                string Folder = Environment.GetEnvironmentVariable("STORAGE_ROOT");
                if (string.IsNullOrEmpty(Folder))
                {
                    Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DataStream");
                }
                try
                {
                    Directory.CreateDirectory(Folder);
                    return new StorageDevice(Folder);
                }
                catch (Exception)
                {
                    return null;
                }
            }, callback, state);
        }

        /// <summary>
        /// The chosen device, or null when its folder could not be made.
        /// </summary>
        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return new GuideResult(() =>
            {
                string Folder = Path.Combine(Root, displayName);
                Directory.CreateDirectory(Folder);
                return new StorageContainer(Folder);
            }, callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((GuideResult)result).Value;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        string Folder;

        internal StorageContainer(string theFolder)
        {
            Folder = theFolder;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(Folder, file));
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return new FileStream(Path.Combine(Folder, file), fileMode);
        }

        public void Dispose()
        {
        }
    }
}
