/*
 * xUnit tests for the settings-file round trip and the slideshow list. Parallel runs are disabled
 * because the tests share static publicPro fields, the config file beside the test binary and a
 * folder on disk. Each class cleans up in Dispose, which runs after every test.
 */
using System;
using System.IO;
using SelviNia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelviNia.Tests
{
    // What the board's 保存 and the background window store, read back at the next start.
    public class SoftAdminTests : IDisposable
    {
        /// <summary>
        /// This is the same path SoftAdmin builds, so Dispose removes exactly the file SaveConfig
        /// wrote.
        /// </summary>
        private static readonly string ConfigFile = AppDomain.CurrentDomain.BaseDirectory + "\\SoftConfig.dat";

        public void Dispose()
        {
            File.Delete(ConfigFile);
        }

        [Fact]
        public void RestartKeepsCountersAndBackgrounds()
        {
            // All four fields get non-default values, so each can be seen to come back.
            publicPro.CurrentMaxNum = 12;
            publicPro.CurrentLingDaoMaxNum = 3;
            publicPro.WhiteBoardbg = "C:\\签名背景图片\\a.jpg";
            publicPro.LingDaoWhiteBoardbg = "Trans";
            new SoftAdmin().SaveConfig();

            // Resetting before the read proves the values come from the file and not from memory.
            publicPro.CurrentMaxNum = 0;
            publicPro.CurrentLingDaoMaxNum = 0;
            publicPro.WhiteBoardbg = null;
            publicPro.LingDaoWhiteBoardbg = null;
            new SoftAdmin().getConfig();

            Assert.Equal(12, publicPro.CurrentMaxNum);
            Assert.Equal(3, publicPro.CurrentLingDaoMaxNum);
            Assert.Equal("C:\\签名背景图片\\a.jpg", publicPro.WhiteBoardbg);
            Assert.Equal("Trans", publicPro.LingDaoWhiteBoardbg);
        }

        [Fact]
        public void CountersAreKeptWhenNoBackgroundWasEverSet()
        {
            publicPro.CurrentMaxNum = 7;
            publicPro.CurrentLingDaoMaxNum = 0;
            // Null backgrounds are saved as empty strings, so they read back empty, which
            // IsNullOrEmpty accepts.
            publicPro.WhiteBoardbg = null;
            publicPro.LingDaoWhiteBoardbg = null;
            new SoftAdmin().SaveConfig();

            publicPro.CurrentMaxNum = 0;
            new SoftAdmin().getConfig();

            Assert.Equal(7, publicPro.CurrentMaxNum);
            Assert.True(string.IsNullOrEmpty(publicPro.WhiteBoardbg));
        }

        [Fact]
        public void NoSavedFileLeavesValuesAsTheyAre()
        {
            // Deleting first makes File.Exists false, so getConfig returns without assigning
            // anything.
            File.Delete(ConfigFile);
            publicPro.CurrentMaxNum = 5;
            publicPro.WhiteBoardbg = "Trans";

            new SoftAdmin().getConfig();

            Assert.Equal(5, publicPro.CurrentMaxNum);
            Assert.Equal("Trans", publicPro.WhiteBoardbg);
        }
    }

    // The slideshow's list: the signatures saved in C:\签名文件 (a relative folder here).
    public class SlideShowListTests : IDisposable
    {
        private const string SignFolder = "C:\\签名文件";

        public SlideShowListTests()
        {
            Directory.CreateDirectory(SignFolder);
            // The text file checks the *.bmp filter, and writing 0002 before 0001 checks the sort.
            foreach (string name in new[] { "0002.bmp", "notes.txt", "0001.bmp" })
            {
                // Empty files are enough because iniPic reads only the names.
                File.WriteAllText(Path.Combine(SignFolder, name), "");
            }
        }

        public void Dispose()
        {
            Directory.Delete(SignFolder, true);
        }

        [Fact]
        public void ListsOnlyBitmapsInNameOrderWithTheirPaths()
        {
            // The stale entry checks that iniPic clears the list before filling it.
            publicPro.SlideShowList.Add(new slideShow("stale.bmp"));

            new iniSlideShow().iniPic();

            Assert.Equal(new[] { "0001.bmp", "0002.bmp" }, publicPro.SlideShowList.ConvertAll(p => p.Name));
            Assert.Equal(Path.Combine(SignFolder, "0001.bmp"), publicPro.SlideShowList[0].FullPath);
            // The leader signature is expected under the same file name in the leader folder.
            Assert.Equal(Path.Combine("C:\\领导签名", "0001.bmp"), publicPro.SlideShowList[0].LingDaoFullPath);
        }
    }
}
