/*
 * Builds the main form from data instead of from the designer. The constructor first fills
 * ConstraintsX through BuildRestrictions, then hands that list to FormControl, which creates the
 * labelled controls and the buttons. Once they exist, it looks them up by name to attach click
 * handlers and to move and resize them. It finishes by adding a custom progress bar,
 * NewProgressBar, which paints its own fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsAppDataConverter.Properties;
using static WindowsAppDataConverter.DataValidation;

namespace WindowsAppDataConverter
{
    public partial class StreamingMediaMetaDataCollector : Form
    {
        #region Variables and Properties

        /// <summary>
        /// Holds one entry per generated control. BuildRestrictions fills it, and
        /// FormControl.BuildFormControlBoxes reads it, so it must be complete before that call.
        /// </summary>
        public List<ConstraintX> ConstraintsX = new List<ConstraintX>();

        /// <summary>
        /// The field initializer runs before the constructor body, so the setting is read when the
        /// form is created. The default gives four names: BrowseFolders, ProcessLogs,
        /// ProcessSummary and Close. Split does not trim, so "A, B" yields " B" with a leading
        /// space.
        /// </summary>
        public string[] PrimaryButtonNames = Settings.Default.PrimaryButtons.Split(',');

        #endregion

        #region Form Controls

        public StreamingMediaMetaDataCollector()

        {
            // Applies the fixed 860x600 size and title before any generated control is added.
            InitializeComponent();

            // One FormControl instance both builds the controls and supplies every event handler
            // attached below.
            FormControl FormControl = new FormControl();

            // Must run before BuildFormControlBoxes, which would otherwise receive an empty list.
            BuildRestrictions();

            FormControl.BuildFormControlBoxes(this, ConstraintsX);
       
            // The handlers below look up "btnBrowseFolders", "btnClose" and so on. If the
            // PrimaryButtons setting omits one of those names, that Controls lookup returns null
            // and the Click subscription throws.
            FormControl.BuildButtons(this, PrimaryButtonNames);

            this.BackColor = Color.FromArgb(215, 230, 245); 

            this.Controls["btnBrowseFolders"].Click += new EventHandler(FormControl.btnBrowseHandler);

            this.Controls["btnClose"].Click += new EventHandler(FormControl.btnCloseHandler); 

            this.Controls["btnProcessLogs"].Click += new EventHandler(FormControl.btnProcessLogsHandler);

            this.Controls["btnProcessSummary"].Click += new EventHandler(FormControl.btnProcessSummaryHandler);

            ((RichTextBox)this.Controls["richtxtFolderName"]).ContentsResized += new ContentsResizedEventHandler(FormControl.richTextBox_ContentsResized); 

            // relocate 
            ((GroupBox)this.Controls["grpFileFormat"]).Location = new Point(325, 50); 
            ((GroupBox)this.Controls["grpAudioChannels"]).Location = new Point(425, 50);
            ((GroupBox)this.Controls["grpAudioChannels"]).Width += 40;
            ((GroupBox)this.Controls["grpBitDepth"]).Location = new Point(565, 50);
            ((GroupBox)this.Controls["grpPhysicalFormat"]).Location = new Point(665, 50);
            ((GroupBox)this.Controls["grpPhysicalFormat"]).Width += 50;

            ((GroupBox)this.Controls["grpSource"]).Location = new Point(325, 270);
            ((GroupBox)this.Controls["grpSource"]).Width += 80;
            ((GroupBox)this.Controls["grpQualityAttributes"]).Location = new Point(505, 270);
            ((GroupBox)this.Controls["grpQualityAttributes"]).Width += 80; 
            ((GroupBox)this.Controls["grpCompressionLevel"]).Location = new Point(685, 270);
            ((GroupBox)this.Controls["grpCompressionLevel"]).Width += 60;

            ((GroupBox)this.Controls["grpSampleHertzFrequency"]).Location = new Point(160, 360);
            ((GroupBox)this.Controls["grpSampleHertzFrequency"]).Width += 50;

            ((Label)this.Controls["lblArtistCount"]).Width = 120;
            ((Label)this.Controls["lblArtistCount"]).Text = "Artist Count";
            ((Label)this.Controls["lblArtistCount"]).Location = new Point(-40, 390);
            ((TextBox)this.Controls["txtArtistCount"]).Width = 50;
            ((TextBox)this.Controls["txtArtistCount"]).ReadOnly = false;
            ((TextBox)this.Controls["txtArtistCount"]).Location = new Point(85, 390);
            ((TextBox)this.Controls["txtArtistCount"]).Text = "0";

            ((Label)this.Controls["lblAlbumCount"]).Width = 120;
            ((Label)this.Controls["lblAlbumCount"]).Text = "Album Count";
            ((Label)this.Controls["lblAlbumCount"]).Location = new Point(-40, 420);
            ((TextBox)this.Controls["txtAlbumCount"]).Width = 50;
            ((TextBox)this.Controls["txtAlbumCount"]).ReadOnly = false;
            ((TextBox)this.Controls["txtAlbumCount"]).Location = new Point(85, 420);
            ((TextBox)this.Controls["txtAlbumCount"]).Text = "0";

            ((Label)this.Controls["lblSongCount"]).Width = 120;
            ((Label)this.Controls["lblSongCount"]).Text = "Song Count";
            ((Label)this.Controls["lblSongCount"]).Location = new Point(-40, 450);
            ((TextBox)this.Controls["txtSongCount"]).Width = 50;
            ((TextBox)this.Controls["txtSongCount"]).ReadOnly = false;
            ((TextBox)this.Controls["txtSongCount"]).Location = new Point(85, 450);
            ((TextBox)this.Controls["txtSongCount"]).Text = "0";

            ((Label)this.Controls["lblAudioFilesProcessed"]).Width = 150;
            ((Label)this.Controls["lblAudioFilesProcessed"]).Location = new Point(-30, 40);
            ((ListBox)this.Controls["lstAudioFilesProcessed"]).Width = 300;
            ((ListBox)this.Controls["lstAudioFilesProcessed"]).Height = 300;
            ((ListBox)this.Controls["lstAudioFilesProcessed"]).Location = new Point(10, 65);
            ((TextBox)this.Controls["txtAudioFilesProcessed"]).Visible = false;

            //
            // Insert progress bar control
            //
            NewProgressBar progressBarX = new NewProgressBar();
            // The name lets other code reach the bar through Controls["progressBarX"], the same
            // way the generated controls are reached.
            progressBarX.Name = "progressBarX";
            progressBarX.Visible = true;
            progressBarX.Location = new Point(15, 530);
            // With an X of 15 and a client width of 850, a width of 820 leaves 15 pixels on each
            // side (15 + 820 = 835).
            progressBarX.Width = 820;
            progressBarX.Style = ProgressBarStyle.Continuous;

            this.Controls.Add(progressBarX);
        }

        /// <summary>
        /// Describes the form's inputs as data. Each Name is combined with a prefix in the
        /// constructor's lookups, such as grpFileFormat, txtArtistCount or lstAudioFilesProcessed,
        /// so renaming an entry here also requires changing those lookups.
        /// </summary>
        public void BuildRestrictions()
        {
            // A fresh instance is created for each entry before it is added, so each item in the
            // list keeps its own settings.
            ConstraintX cons = new ConstraintX(); 

            cons.Name = "FolderName"; 
            cons.Type = FormControlType.RichTextBox;

            // The folder name is not typed by the user. Auto marks it as filled by the program,
            // which the browse handler on btnBrowseFolders is wired to do.
            cons.Restriction.UserEdit = false; 
            cons.Restriction.Auto = true;

            ConstraintsX.Add(cons); 


            cons = new ConstraintX();
            cons.Name = "FileFormat";
            cons.Type = FormControlType.RadioButtonGroup;


            cons.Restriction.UserEdit = true;
            // RadioList supplies one radio button label per string, in order, inside the group box
            // that the constructor later moves to (325, 50).
            cons.Restriction.RadioList = new String[] { "Wav", "FLAC", "MP3", "WMA", "APE", "Other" };

            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "AudioChannels";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "Mono", "Stereo", "Quadrophonic", "4.1", "5.1", "7.1" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "BitDepth";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "8", "12", "16", "20", "24", "28", "32" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "CompressionLevel";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "Uncompressed", "Compressed Lossless", "Compressed Lossy" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "PhysicalFormat";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "CD/DVD", "Vinyl LP", "Tape", "Virtual Digital Source", "Other" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "QualityAttributes";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "Standard Factory Version", "Enhanced Factory Version", "Mobile Fidelity Sound Labs", "Other High Quality Source" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "SampleHertzFrequency";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "22050", "44100", "48000", "96000", "192000" };
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "Source";
            cons.Type = FormControlType.RadioButtonGroup;
            cons.Restriction.UserEdit = true;
            cons.Restriction.RadioList = new String[] { "Tangible Factory Source", "Tangible Secondary Source", "Verified Virtual Copy", "Unverified Virtual Copy" };
            ConstraintsX.Add(cons);

            // The three count fields carry no RadioList. The constructor afterwards sets their
            // text boxes to editable and initialises them to "0".
            cons = new ConstraintX();
            cons.Name = "ArtistCount";
            cons.Type = FormControlType.TextBox;
            cons.Restriction.UserEdit = true;
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "AlbumCount";
            cons.Type = FormControlType.TextBox;
            cons.Restriction.UserEdit = true;
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            cons.Name = "SongCount";
            cons.Type = FormControlType.TextBox;
            cons.Restriction.UserEdit = true;
            ConstraintsX.Add(cons);

            cons = new ConstraintX();
            // Although the type is ListBox, the constructor uses lblAudioFilesProcessed,
            // lstAudioFilesProcessed and txtAudioFilesProcessed for this entry, and it hides the
            // text box.
            cons.Name = "AudioFilesProcessed";
            cons.Type = FormControlType.ListBox;
            cons.Restriction.UserEdit = false;
            ConstraintsX.Add(cons);
        }

        #endregion

        #region Progress Bar Control

        /// <summary>
        /// A ProgressBar that draws its own translucent fill in place of the system-drawn bar.
        /// </summary>
        public class NewProgressBar : ProgressBar
        {
            public NewProgressBar()
            {
                // Without UserPaint the base control draws itself and the OnPaint override below
                // is not called.
                this.SetStyle(ControlStyles.UserPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Rectangle rect = e.ClipRectangle;

                // The fill width is the painted width scaled by Value/Maximum, less 4 for the
                // 2-pixel inset on each side. For example, a width of 820 with a Value of 50 and a
                // Maximum of 100 gives 410 - 4 = 406.
                rect.Width = (int)(rect.Width * ((double)Value / Maximum)) - 4;
                // The themed empty track is drawn first, only when visual styles are available, so
                // the fill drawn afterwards sits on top of it.
                if (ProgressBarRenderer.IsSupported)
                    ProgressBarRenderer.DrawHorizontalBar(e.Graphics, e.ClipRectangle);
                rect.Height = rect.Height - 4;
                // An alpha of 64 makes the purple fill mostly transparent, so the track drawn
                // beneath stays visible.
                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(64, 128, 0, 128));
                // The fill is offset by (2, 2) to match the 4 pixels removed from its width and
                // height.
                e.Graphics.FillRectangle(brush, 2, 2, rect.Width, rect.Height);
            }
        }

        #endregion
    }
}
