using System;
using System.IO;
using System.Reflection;

namespace InverterConfig.GenerateDeclaration
{
    public class FontHelper
    {
        /// <summary>
        /// Each read loads the resource again. Nothing is cached, so every access gets a new array.
        /// </summary>
        public static byte[] RobotoMedium => LoadFontData("InverterConfig.Fonts.Roboto-Medium.ttf");

        public static byte[] RobotoMediumBold => LoadFontData("InverterConfig.Fonts.Roboto-Bold.ttf");

        public static byte[] RobotoRegular => LoadFontData("InverterConfig.Fonts.Roboto-Regular.ttf");

        /// <summary>
        /// The name is the manifest resource name. If the font file is renamed or moved, this
        /// throws ArgumentException.
        /// </summary>
        private static byte[] LoadFontData(string name)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (Stream? stream = assembly.GetManifestResourceStream(name))
            {
                if (stream == null)
                {
                    throw new ArgumentException("No resource with name " + name);
                }
                int count = (int)stream.Length;
                byte[] data = new byte[count];
                stream.Read(data, 0, count);
                return data;
            }
        }
    }
}
