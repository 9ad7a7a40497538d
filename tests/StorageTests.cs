/*
 * Tests that Storage.Export and Storage.Import round-trip all nine profile fields, and that Import
 * with nothing to read leaves the fields unchanged.
 */
using Xunit;

namespace GTAModSwitcher2.Tests
{
    public class StorageTests : WorkingFolder
    {
        /// <summary>
        /// The mark prefix makes every non-empty field differ between calls. Profile 3 keeps an
        /// empty picture, which checks that an empty value round-trips too.
        /// </summary>
        private static void SetProfiles(string mark)
        {
            Storage.Profile1.Picture = mark + "cGljMQ==";
            Storage.Profile1.Name = mark + "One";
            Storage.Profile1.Path = mark + @"C:\Games\One";
            Storage.Profile2.Picture = mark + "cGljMg==";
            Storage.Profile2.Name = mark + "Two";
            Storage.Profile2.Path = mark + @"C:\Games\Two";
            Storage.Profile3.Picture = "";
            Storage.Profile3.Name = mark + "Profile 3";
            Storage.Profile3.Path = mark + "/home/three";
        }

        private static string[] Profiles()
        {
            return new[]
            {
                Storage.Profile1.Picture, Storage.Profile1.Name, Storage.Profile1.Path,
                Storage.Profile2.Picture, Storage.Profile2.Name, Storage.Profile2.Path,
                Storage.Profile3.Picture, Storage.Profile3.Name, Storage.Profile3.Path,
            };
        }

        [Fact]
        public void ExportThenImportBringsBackAllThreeProfiles()
        {
            SetProfiles("");
            string[] saved = Profiles();
            Storage.Export();
            // Overwriting after Export means the assertion can pass only if Import really restores
            // the exported values.
            SetProfiles("changed ");

            Storage.Import();

            Assert.Equal(saved, Profiles());
        }

        [Fact]
        public void ImportWithoutProfilesFileLeavesThemAsTheyAre()
        {
            SetProfiles("kept ");
            string[] before = Profiles();

            // Each test runs in a new empty temporary folder, so nothing was exported for Import
            // to read.
            Storage.Import();

            Assert.Equal(before, Profiles());
        }
    }
}
