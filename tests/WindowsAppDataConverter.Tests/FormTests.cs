/*
 * Builds the main form and checks by name that its buttons, option groups, counter boxes and lists
 * exist with the expected types. It also checks that a checked radio option copies its text into
 * its group's selected-value box, and that the close button disposes a shown window. Test
 * parallelization is off for the whole assembly, so these forms and the Idle-based closing of
 * message boxes in the other test classes run one test at a time.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsAppDataConverter.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartBuildsTheWindowWithItsGroupsBoxesAndButtons()
        {
            using (var form = new StreamingMediaMetaDataCollector())
            {
                Assert.Equal("Streaming Media Meta Data Collector (S2MDC)", form.Text);
                foreach (var name in new[] { "btnBrowseFolders", "btnProcessLogs", "btnProcessSummary", "btnClose" })
                    Assert.IsType<Button>(form.Controls[name]);
                var groups = new[] { "grpFileFormat", "grpAudioChannels", "grpBitDepth", "grpCompressionLevel", "grpPhysicalFormat", "grpQualityAttributes", "grpSampleHertzFrequency", "grpSource" };
                foreach (var name in groups)
                    Assert.IsType<GroupBox>(form.Controls[name]);
                Assert.Equal(new[] { "Wav", "FLAC", "MP3", "WMA", "APE", "Other" },
                    form.Controls["grpFileFormat"].Controls.OfType<RadioButton>().Select(r => r.Text));
                Assert.Equal(7, form.Controls["grpBitDepth"].Controls.OfType<RadioButton>().Count());
                foreach (var name in new[] { "txtArtistCount", "txtAlbumCount", "txtSongCount" })
                    Assert.Equal("0", form.Controls[name].Text);
                Assert.IsType<ListBox>(form.Controls["lstAudioFilesProcessed"]);
                Assert.IsType<RichTextBox>(form.Controls["richtxtFolderName"]);
                Assert.IsAssignableFrom<ProgressBar>(form.Controls["progressBarX"]);
            }
        }

        [Fact]
        public void ChoosingARadioOptionWritesItIntoTheGroupsBox()
        {
            using (var form = new StreamingMediaMetaDataCollector())
            {
                ((RadioButton)form.Controls["grpFileFormat"].Controls["FLAC"]).Checked = true;
                Assert.Equal("FLAC", form.Controls["grpFileFormat"].Controls["txtSelectedValue"].Text);
                Assert.NotNull(form.Controls["grpPhysicalFormat"].Controls["txtSelectedValue"]);
                // Not every group gets a selected-value box: the bit depth group has none, while
                // the physical format group has one even with nothing chosen.
                Assert.Null(form.Controls["grpBitDepth"].Controls["txtSelectedValue"]);
            }
        }

        [Fact]
        public void CloseButtonClosesTheWindow()
        {
            // There is no using block here because the form is shown modelessly, and closing such
            // a form disposes it, which IsDisposed then checks.
            var form = new StreamingMediaMetaDataCollector();
            form.Show();
            ((Button)form.Controls["btnClose"]).PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
