/*
 * Tests that ModState gives saved names back one per line in the given order, and that reading an
 * unsaved name throws FileNotFoundException. Each test creates the ModStates folder first.
 */
using System.IO;
using Xunit;

namespace GTAModSwitcher2.Tests
{
    public class ModStateTests : WorkingFolder
    {
        [Fact]
        public void SaveThenReadGivesBackOneLinePerItemInOrder()
        {
            Directory.CreateDirectory("ModStates");

            ModState.Save("race", new[] { "b.asi", "a.asi", "c.asi" });

            Assert.Equal(new[] { "b.asi", "a.asi", "c.asi" }, ModState.Read("race"));
        }

        [Fact]
        public void ReadOfAnUnsavedNameThrowsFileNotFound()
        {
            Directory.CreateDirectory("ModStates");

            Assert.Throws<FileNotFoundException>(() => ModState.Read("never saved"));
        }
    }
}
