/*
 * Writes ripper logs, song files and pictures into a fresh temporary tree, points the form at it
 * and clicks the log button, then checks the summary text file written at the root. WriteAlbum
 * builds a log with a table of contents and one section per Track, NewRoot gives each test its own
 * folder, and FormAt shows the form with the folder and an optional file format set. The first
 * test covers grading, sorting, format filtering, picture choice and skipping folders without a
 * log, and the second covers a run with no format picked.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace WindowsAppDataConverter.Tests
{
    public class ProcessLogsTests
    {
        /// <summary>
        /// This separator is written before each album block and once more at the end of the
        /// summary, so a summary with no albums is just this line.
        /// </summary>
        const string Line = "________________________________________________________________________________________";

        // One track of an EAC 0.99 log: the lines after "Filename", up to "Copy OK".
        class Track
        {
            /// <summary>
            /// Length goes into the table of contents, and Before is placed between the Filename
            /// and Peak level lines for pre-gap or suspicious positions. A null Speed or TestCrc
            /// leaves that line out, and a TestCrc equal to the default CopyCrc makes the two
            /// checksums match.
            /// </summary>
            public string Length, Before = "", Speed, Quality, TestCrc, CopyCrc = "1A2B3C4D";
            /// <summary>
            /// When false, the track is written as missing from the accuracy database instead of as
            /// accurately ripped.
            /// </summary>
            public bool Accurate = true;
        }

        static void WriteAlbum(string folder, string logName, params Track[] tracks)
        {
            Directory.CreateDirectory(folder);
            var log = new StringBuilder("Exact Audio Copy V0.99 prebeta 5 from 4. May 2009\r\n\r\nTOC of the extracted CD\r\n\r\n");
            log.Append("     Track |   Start  |  Length  | Start sector | End sector \r\n    ---------------------------------------------------------\r\n");
            for (int i = 1; i <= tracks.Length; i++)
                log.AppendFormat("{0,9}  |  0:00.00 | {1,8} |         0    |    19444   \r\n", i, tracks[i - 1].Length);
            for (int i = 1; i <= tracks.Length; i++)
            {
                var t = tracks[i - 1];
                // The track number is space-padded in the heading and zero-padded in the file
                // name, so track 3 gives "Track  3" and "03.wav".
                log.AppendFormat("\r\nTrack {0,2}\r\n\r\n     Filename C:\\Music\\{0:D2}.wav\r\n\r\n{1}     Peak level 100.0 %\r\n", i, t.Before);
                if (t.Speed != null) log.Append("     Extraction speed " + t.Speed + " X\r\n");
                log.Append("     Track quality " + t.Quality + " %\r\n");
                if (t.TestCrc != null) log.Append("     Test CRC " + t.TestCrc + "\r\n");
                log.Append("     Copy CRC " + t.CopyCrc + "\r\n");
                log.Append(t.Accurate ? "     Accurately ripped (confidence 4)  [6E9BE7E4]  (AR v2)\r\n" : "     Track not present in AccurateRip database\r\n");
                log.Append("     Copy OK\r\n");
            }
            File.WriteAllText(Path.Combine(folder, logName + ".log"), log.ToString());
        }

        static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(root);
            return root;
        }

        static Form FormAt(string root, string format)
        {
            var form = new StreamingMediaMetaDataCollector();
            form.Show();
            form.Controls["richtxtFolderName"].Text = root;
            // A null format leaves every file format option unchecked, which the second test
            // relies on.
            if (format != null)
                ((RadioButton)form.Controls["grpFileFormat"].Controls[format]).Checked = true;
            return form;
        }

        [Fact]
        public void ProcessLogsGradesEachTrackAndWritesTheSummary()
        {
            string root = NewRoot();
            string abbey = Path.Combine(root, "B", "Beatles - Abbey Road");
            // In the expected summary the first track, at 100.0 quality, gets no grade. The
            // second, with suspicious positions, 99.0 and a mismatching test checksum, is
            // Questionable, and the third, at 99.8 and missing from the database, is Excellent.
            WriteAlbum(abbey, "Beatles - Abbey Road",
                new Track { Length = "4:19.45", Before = "     Pre-gap length  0:00:02.00\r\n\r\n", Speed = "2.1", Quality = "100.0", TestCrc = "1A2B3C4D" },
                new Track { Length = "3:02.70", Before = "     Suspicious position 0:01:23\r\n     Suspicious position 0:01:45\r\n\r\n", Speed = "2.0", Quality = "99.0", TestCrc = "FFFF0000" },
                new Track { Length = "3:27.65", Speed = "1.0", Quality = "99.8", TestCrc = "1A2B3C4D", Accurate = false });
            // Song files are created out of order, and the summary is expected to list them sorted
            // by name.
            foreach (var name in new[] { "03 Maxwell.flac", "01 Come Together.flac", "02 Something.flac" })
                File.WriteAllText(Path.Combine(abbey, name), "");
            File.WriteAllText(Path.Combine(abbey, "Beatles - Abbey Road.jpg"), "small");
            // Of these two pictures, the expected summary names the one titled after the album,
            // not the larger back.jpg.
            File.WriteAllText(Path.Combine(abbey, "back.jpg"), "a larger picture");

            string low = Path.Combine(root, "D", "David Bowie - Low");
            // The log sits in a Disc 1 subfolder, so the expected block shows the parent path,
            // then Disc 1. In it the 99.5 track with no speed line is Very Good, the 99.0 one is
            // Good, and the 100.0 one without a test checksum is ungraded.
            WriteAlbum(Path.Combine(low, "Disc 1"), "David Bowie - Low",
                new Track { Length = "2:46.20", Quality = "99.5", TestCrc = "1A2B3C4D" },
                new Track { Length = "3:15.00", Speed = "2.0", Quality = "99.0", TestCrc = "1A2B3C4D" },
                new Track { Length = "1:01.01", Speed = "3.0", Quality = "100.0" });
            foreach (var name in new[] { "02 Breaking Glass.flac", "03 What In The World.flac", "01 Speed of Life.flac" })
                File.WriteAllText(Path.Combine(low, "Disc 1", name), "");
            // These pictures sit one level above the log folder, and the expected art is
            // front.png, the larger of the two.
            File.WriteAllText(Path.Combine(low, "front.png"), "the largest picture");
            File.WriteAllText(Path.Combine(low, "inlay.jpg"), "small");

            string kind = Path.Combine(root, "M", "Miles Davis - Kind of Blue");
            WriteAlbum(kind, "Miles Davis - Kind of Blue", new Track { Length = "9:22.00", Speed = "4.0", Quality = "100.0", TestCrc = "1A2B3C4D" });
            File.WriteAllText(Path.Combine(kind, "01 So What.flac"), "");
            // The .wav beside the .flac must not be listed, because FLAC is the chosen format.
            File.WriteAllText(Path.Combine(kind, "01 So What.wav"), "");

            string noLog = Path.Combine(root, "C", "Cream - Wheels of Fire");
            Directory.CreateDirectory(noLog);
            File.WriteAllText(Path.Combine(noLog, "01 White Room.flac"), "");

            using (var form = FormAt(root, "FLAC"))
                Assert.Equal(new[] { "Operation complete." }, Ui.Click(form, "btnProcessLogs"));

            // The disc album's parent line is a path relative to the root, so it uses the
            // platform's separator.
            char s = Path.DirectorySeparatorChar;
            string summary = File.ReadAllText(Path.Combine(root, "EAC Log Files Summary.Txt"));
            // There are four separators: one before each of the three albums that have a log and
            // one closing the file.
            Assert.Equal(4, summary.Split('\n').Count(l => l.Trim() == Line));
            Assert.Contains(Line + "\n\nB\n\nBeatles - Abbey Road\n\n   01 Come Together.flac\n   02 Something.flac\n   03 Maxwell.flac\n\n"
                + "   01 Length 4:19.45\n   02 Length 3:02.70 - Copy Quality Questionable\n   03 Length 3:27.65 - Copy Quality Excellent\n\nBeatles - Abbey Road.jpg\n\n", summary);
            Assert.Contains(Line + "\n\nD" + s + "David Bowie - Low\n\nDisc 1\n\n   01 Speed of Life.flac\n   02 Breaking Glass.flac\n   03 What In The World.flac\n\n"
                + "   01 Length 2:46.20 - Copy Quality Very Good\n   02 Length 3:15.00 - Copy Quality Good\n   03 Length 1:01.01\n\nfront.png\n\n", summary);
            Assert.Contains(Line + "\n\nM\n\nMiles Davis - Kind of Blue\n\n   01 So What.flac\n\n   01 Length 9:22.00\n\nAlbum Art Not Found.\n\n", summary);
        }

        [Fact]
        public void ProcessLogsWithoutAFormatAsksForOneAndWritesNoAlbum()
        {
            string root = NewRoot();
            string album = Path.Combine(root, "B", "Beatles - Help");
            WriteAlbum(album, "Beatles - Help", new Track { Length = "2:18.00", Speed = "2.0", Quality = "100.0", TestCrc = "1A2B3C4D" });
            File.WriteAllText(Path.Combine(album, "01 Help.wav"), "");

            using (var form = FormAt(root, null))
            {
                var texts = Ui.Click(form, "btnProcessLogs");
                Assert.Single(texts);
                Assert.StartsWith("Select file type from radio button list", texts[0]);
            }
            // With no format chosen the summary still gets its closing separator but no album
            // block.
            Assert.Equal(Line + "\n", File.ReadAllText(Path.Combine(root, "EAC Log Files Summary.Txt")));
        }
    }
}
