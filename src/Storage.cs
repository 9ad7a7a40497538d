/*
 * Holds three profile slots in static fields, each with a picture, name and game folder, plus the
 * selected slot number. Export saves them to Profiles.csv in the current directory as one line per
 * slot, with fields separated by semicolons. Pictures are kept as base64 PNG text, whose alphabet
 * contains neither semicolon nor newline, so a picture never splits a record.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GTAModSwitcher2
{
    class Storage
    {
        public static int SelectedProfile = 1;
        public static class Profile1
        {
            public static string Picture = "";
            public static string Name = "";
            public static string Path = "";
        }
        public static class Profile2
        {
            public static string Picture = "";
            public static string Name = "";
            public static string Path = "";
        }
        public static class Profile3
        {
            public static string Picture = "";
            public static string Name = "";
            public static string Path = "";
        }

        public static void Import()
        {
            if (File.Exists("Profiles.csv"))
            {
                string[] contents = File.ReadAllLines("Profiles.csv");
                Profile1.Picture = contents[0].Split(';')[0];
                Profile1.Name = contents[0].Split(';')[1];
                Profile1.Path = contents[0].Split(';')[2];
                Profile2.Picture = contents[1].Split(';')[0];
                Profile2.Name = contents[1].Split(';')[1];
                Profile2.Path = contents[1].Split(';')[2];
                Profile3.Picture = contents[2].Split(';')[0];
                Profile3.Name = contents[2].Split(';')[1];
                Profile3.Path = contents[2].Split(';')[2];
            }
        }

        public static void Export()
        {
            File.WriteAllText("Profiles.csv", Profile1.Picture + ";" + Profile1.Name + ";" + Profile1.Path + "\n" + Profile2.Picture + ";" + Profile2.Name + ";" + Profile2.Path + "\n" + Profile3.Picture + ";" + Profile3.Name + ";" + Profile3.Path);
        }
        /// <summary>
        /// The image must be a BitmapSource for the cast; it is encoded as a single PNG frame and
        /// returned as base64.
        /// </summary>
        public static string CreateImagePacked(ImageSource img)
        {
            using MemoryStream stream = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create((BitmapSource)img));
            encoder.Save(stream);
            return Convert.ToBase64String(stream.ToArray());
        }
        public static ImageSource GetImagePacked(string img)
        {
            using MemoryStream stream = new MemoryStream(Convert.FromBase64String(img));
            // OnLoad decodes the whole image at once, so the stream can be disposed when the
            // method returns.
            return BitmapFrame.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
        }

    }
}
