// Stand-in for XNA 4.0's content manager (Microsoft.Xna.Framework.Content): reads textures from
// PNG files and fonts from XNA font descriptions, under RootDirectory beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        readonly Dictionary<string, IDisposable> loaded = new Dictionary<string, IDisposable>();

        public ContentManager()
        {
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        /// <summary>A Texture2D from NAME.png, a SpriteFont from NAME.spritefont; each is read once.</summary>
        public T Load<T>(string assetName)
        {
            IDisposable asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName);
                if (typeof(T) == typeof(SpriteFont))
                    asset = new SpriteFont(path + ".spritefont");
                else
                    asset = new Texture2D(path + ".png");
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        public void Unload()
        {
            foreach (IDisposable asset in loaded.Values)
                asset.Dispose();
            loaded.Clear();
        }
    }
}
