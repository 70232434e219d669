/*
 * Feeds a hand-written summary to the summary button and checks the three numbered text files it
 * writes at the root. Album builds one block in the layout the log run writes, and the counter
 * boxes preset to 10, 20 and 30 set where artist, album and song numbering continue. The counters
 * and song list are checked after the run, and a later log run must still show only the completion
 * message.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WindowsAppDataConverter.Tests
{
    public class ProcessSummaryTests
    {
        static string Album(string parent, string folder, string songs, string lengths, string art)
        {
            // Songs and lengths each end with their own newline, so with the added one a blank
            // line follows each of them.
            return "________________________________________________________________________________________\n\n"
                + parent + "\n\n" + folder + "\n\n" + songs + "\n" + lengths + "\n" + art + "\n\n";
        }

        [Fact]
        public void ProcessSummaryWritesArtistsAlbumsAndSongsNumberedOnFromTheCounts()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            char s = Path.DirectorySeparatorChar;
            File.WriteAllText(Path.Combine(root, "EAC Log Files Summary.Txt"),
                Album("B", "Beatles - Help", "   01 Help.wav\n", "   01 Length 2:18.00\n", "Beatles - Help.jpg")
                + Album("D" + s + "David Bowie - Low", "Disc 1", "   01 Speed of Life.wav\n   02 Breaking Glass.wav\n",
                    "   01 Length 2:46.20 - Copy Quality Very Good\n   02 Length 1:51.00 - Copy Quality Excellent\n", "front.png")
                + Album("B", "Beatles - Abbey Road", "   01 Come Together.wav\n", "   01 Length 4:19.45 - Copy Quality Good\n", "Beatles - Abbey Road.jpg")
                + Album("M", "Miles Davis - Kind of Blue", "   01 So What.wav\n", "   01 Length 12:02.00 - Copy Quality Questionable\n", "Album Art Not Found.")
                + "________________________________________________________________________________________\n");

            using (var form = new StreamingMediaMetaDataCollector())
            {
                form.Show();
                form.Controls["richtxtFolderName"].Text = root;
                form.Controls["txtArtistCount"].Text = "10";
                form.Controls["txtAlbumCount"].Text = "20";
                form.Controls["txtSongCount"].Text = "30";
                foreach (var choice in new[] { "grpFileFormat/Wav", "grpAudioChannels/Stereo", "grpBitDepth/16", "grpCompressionLevel/Compressed Lossless",
                    "grpPhysicalFormat/CD/DVD", "grpSampleHertzFrequency/44100", "grpSource/Tangible Factory Source" })
                {
                    // Each choice is a group name, a slash and an option name, split at the first
                    // slash, so "grpPhysicalFormat/CD/DVD" selects the option named CD/DVD.
                    int cut = choice.IndexOf('/');
                    ((RadioButton)form.Controls[choice.Substring(0, cut)].Controls[choice.Substring(cut + 1)]).Checked = true;
                }

                Assert.Equal(new[] { "Operation complete." }, Ui.Click(form, "btnProcessSummary"));

                // The counters move by distinct items: three artists, since both albums by the
                // same artist share one, plus four albums and five songs.
                Assert.Equal("13", form.Controls["txtArtistCount"].Text);
                Assert.Equal("24", form.Controls["txtAlbumCount"].Text);
                Assert.Equal("35", form.Controls["txtSongCount"].Text);
                Assert.Equal(new object[] { "So What" }, ((ListBox)form.Controls["lstAudioFilesProcessed"]).Items.Cast<object>());
                Assert.Equal(new[] { "Operation complete." }, Ui.Click(form, "btnProcessLogs"));
            }

            var cp1252 = Encoding.GetEncoding(1252);
            // The expected artist names are the part before " - " in the album folder, or in the
            // parent path for the disc folder, and each artist line ends with the parent path.
            Assert.Equal(new[] { "11¥Beatles¥12¥B¥", "12¥David Bowie¥14¥D" + s + "David Bowie - Low¥", "13¥Miles Davis¥23¥M¥" },
                File.ReadAllLines(Path.Combine(root, "Artists.Txt"), cp1252));
            // The repeated artist keeps its first number, 11, and the same radio choices give
            // every album the same run of fields between the artist number and the folder name.
            Assert.Equal(new[] {
                "21¥Help¥11¥1¥1¥1¥3¥2¥2¥2¥¥1¥Beatles - Help¥Beatles - Help.jpg¥",
                "22¥Low Disc 1¥12¥1¥1¥1¥3¥2¥2¥2¥¥1¥Disc 1¥front.png¥",
                "23¥Abbey Road¥11¥1¥1¥1¥3¥2¥2¥2¥¥1¥Beatles - Abbey Road¥Beatles - Abbey Road.jpg¥",
                "24¥Kind of Blue¥13¥1¥1¥1¥3¥2¥2¥2¥¥1¥Miles Davis - Kind of Blue¥Album Art Not Found.¥" },
                File.ReadAllLines(Path.Combine(root, "Albums.Txt"), cp1252));
            // Each song line holds its number, the title without the track prefix and extension,
            // the track, the album number, a code following the grade (none 1, Excellent 2, Very
            // Good 3, Good 4, Questionable 5) and whole seconds. For example, 12:02.00 gives 12 ×
            // 60 + 2 = 722, and 4:19.45 drops the fraction to give 259.
            Assert.Equal(new[] {
                "31¥Help¥1¥21¥1¥138¥0¥",
                "32¥Speed of Life¥1¥22¥3¥166¥0¥",
                "33¥Breaking Glass¥2¥22¥2¥111¥0¥",
                "34¥Come Together¥1¥23¥4¥259¥0¥",
                "35¥So What¥1¥24¥5¥722¥0¥" },
                File.ReadAllLines(Path.Combine(root, "Songs.Txt"), cp1252));
        }
    }
}
