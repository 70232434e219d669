/*
 * Builds a Windows Forms screen at runtime from constraint descriptions and a list of button
 * names, then runs two batch jobs that read and write through those controls by name. The first
 * job walks a chosen folder tree and finds folders that hold both audio files of the selected
 * extension and a .log file. It parses each log's fixed-column track table, grades every track and
 * writes a text summary into the root folder. The second job reads that summary back in fixed
 * blocks of lines, builds artist, album and song records with running IDs seeded from form text
 * boxes, and writes them as ¥-delimited rows to three text files. The static counters TotalCountX,
 * ModuloCountX and CounterX are shared by both jobs to pace the progress bar, and most methods
 * catch exceptions and show them in a message box rather than rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace WindowsAppDataConverter
{
	public class FormControl
	{
		/// <summary>
		/// Progress state shared by both jobs: TotalCountX is the expected number of work units,
		/// ModuloCountX is units per one percent (TotalCountX / 100), and CounterX counts units
		/// done; being static, they are shared by every form using this class.
		/// </summary>
		public static int TotalCountX;
		public static int ModuloCountX;
		public static int CounterX;
		
		public List<FormControl.Artist> Artist_List;
		public List<FormControl.Album> Album_List;
		public List<FormControl.Song> Song_List;
		
		/// <summary>
		/// One artist row of Artists.Txt; ID is assigned by incrementing a seed,
		/// OrganizationalCategoryID comes from GetOrganizationalID, and SubRootPath is the
		/// summary's parent-folder line with the root prefix removed.
		/// </summary>
		public struct Artist
		{
			public int ID;
			public string Description;
			public int OrganizationalCategoryID;
			public string SubRootPath;
		}
		
		/// <summary>
		/// One album row of Albums.Txt; the media and audio *ID fields hold the position returned
		/// by GetControlValueIndex for a form radio group, and TranslateNULL writes any zero among
		/// them as an empty field.
		/// </summary>
		public struct Album
		{
			public int ID;
			public string Description;
			public int ArtistID;
			public int OriginalSourceID;
			public int OriginalPhysicalFormatID;
			public int CurrentFileFormatID;
			public int BitDepthID;
			public int SampleHertzFrequencyID;
			public int CompressionLevelID;
			public int AudioChannelsID;
			public int QualityAttributesID;
			public byte NumberOfDiscs;
			public string SubRootPath;
			public string ImageName;
		}
		
		/// <summary>
		/// One song row of Songs.Txt; SortOrder is the two-digit prefix of the audio file name,
		/// CopyQualityID comes from DetermineCopyQuality and LengthSeconds from the track length
		/// line in the summary.
		/// </summary>
		public struct Song
		{
			public int ID;
			public string Description;
			public int SortOrder;
			public int AlbumID;
			public int CopyQualityID;
			public int LengthSeconds;
			public bool FadeInFadeOutDependency;
		}
		
		/// <summary>
		/// Shows the exception message followed by its stack trace; when stringX is given it is
		/// prefixed as a line number, which ProcessAudioListingsFile fills with the count of
		/// summary lines read so far.
		/// </summary>
		private static void ErrMsgX(Exception ex,string stringX = "")
		{
			if(stringX == string.Empty)
			{
				MessageBox.Show( ex.Message + ex.StackTrace );
			}
			else
			{
				MessageBox.Show( "On line number : " + stringX + "       " + ex.Message + ex.StackTrace );
			}			
		}
		
		/// <summary>
		/// Inserts a space before each uppercase letter that follows another character, e.g.
		/// "ProcessLogs" becomes "Process Logs" and "CDTrack" becomes "C D Track"; the loop stops
		/// one short of the end and the last character is appended separately, so an empty string
		/// throws IndexOutOfRangeException there.
		/// </summary>
		private static string AddSpaces(string stringX)
		{
			StringBuilder sbuildX = new StringBuilder();
			char[] charArr = stringX.ToArray();
			for (int i=0; i<=charArr.Length-2; i++)
			{
				sbuildX.Append(charArr[i]);
				if (char.IsUpper(charArr[i+1]))
				{
					sbuildX.Append(" ");
				}
			}
			sbuildX.Append(charArr[charArr.Length-1]);
			return sbuildX.ToString().Trim();
		}
		
		/// <summary>
		/// Kept as an instance field so the dialog remembers the last chosen folder between clicks
		/// of the browse button.
		/// </summary>
		public FolderBrowserDialog DialogX = new FolderBrowserDialog();
		
		/// <summary>
		/// Returns the position of the first checked radio button among all children of the named
		/// container, counting labels and text boxes too; groups built by BuildFormControlBoxes add
		/// their label first, so the first radio button is at position 1 and a result of 0 means
		/// none is checked.
		/// </summary>
		private static int GetControlValueIndex(Form formX, string stringX)
		{
			int i = 0;
			foreach (Control ctl in formX.Controls[stringX].Controls)
			{
				if (ctl.GetType() == typeof(RadioButton))
				{
					RadioButton rbutton = (RadioButton)ctl;
					if (rbutton.Checked)
						return i;
				}
				i = i + 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Linear, case-sensitive search for an exact Description match, returning the first
		/// match's ID; 0 means not found, which works because IDs are incremented from a seed
		/// before use and so start at seed + 1.
		/// </summary>
		public static int FindArtist(ref List<FormControl.Artist> Artist_List, string Artist_Name)
		{
			try
			{
				foreach (FormControl.Artist query in Artist_List)
				{
					if (Artist_Name == query.Description)
					{
						return query.ID;
					}
				}
				return 0;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return 0;
			}
		}
		
		/// <summary>
		/// Maps the grade suffix written by TraverseFolders to an ID: Questionable 5, Good 4, Very
		/// Good 3, Excellent 2; any other text, including the empty string used for top-grade
		/// tracks, yields 1, and a null input yields 0 after an error message.
		/// </summary>
		public static int DetermineCopyQuality(string stringX)
		{
			try
			{
				if (stringX.Contains("Copy Quality Questionable"))
				{
					return 5;
				}
				else if (stringX.Contains("Copy Quality Good"))
				{
					return 4;
				}
				else if (stringX.Contains("Copy Quality Very Good"))
				{
					return 3;
				}
				else if (stringX.Contains("Copy Quality Excellent"))
				{
					return 2;
				}
				else
				{
					return 1;
				}
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return 0;
			}
		}
		
		/// <summary>
		/// Maps the first character to its position in 0-9 then A-Z plus one, so '0' gives 1, '9'
		/// gives 10 and 'C' gives 13; lowercase or other characters give 0, and an empty string
		/// throws inside the try and also gives 0 after a message.
		/// </summary>
		public static int GetOrganizationalID(string stringX)
		{
			try
			{
				char[] alpha_numeric = new char[] {'0','1','2','3','4','5','6','7','8','9','A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};
				char[] charArr = stringX.ToArray();
				for (int i = 0; i <= alpha_numeric.Count() - 1; i++)
				{
					if (charArr[0] == alpha_numeric[i])
					{
						return (i + 1);
					}
				}
				return 0;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return 0;
			}
		}
		
		/// <summary>
		/// Converts the flag to 1 or 0 for the Songs.Txt column.
		/// </summary>
		public static int TranslateBool(bool Value)
		{
			if (Value == true)
			{
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// Turns a zero ID into an empty output field so that the column is blank instead of
		/// showing 0.
		/// </summary>
		public static string TranslateNULL(int Value)
		{
			if (Value == 0)
			{
				return string.Empty;
			}
			else
			{
				return Value.ToString();
			}			
		}
		
		/// <summary>
		/// Counts subfolders that directly contain at least one file with the given extension; a
		/// folder with such files is counted once and not descended into, while a folder without
		/// them is searched recursively. The starting folder itself is never counted, and on an
		/// exception only the direct matches counted so far are returned, without the deeper ones.
		/// </summary>
		public static int FolderCount(string CurrentDirectory, string FileFormat)
		{
			int albumFolders = 0;
			int deeperAlbumFolders = 0;
			try
			{
				foreach (string path in Directory.GetDirectories(CurrentDirectory))
				{
					string[] audioFiles = Directory.GetFiles(path, "*." + FileFormat);
					if (audioFiles.GetLength(0) == 0)
					{
						deeperAlbumFolders = deeperAlbumFolders + FolderCount(path, FileFormat);
					}
					else
					{
						albumFolders = albumFolders + 1;
					}
				}
				return (albumFolders + deeperAlbumFolders);
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return albumFolders;
			}
		}
		
		/// <summary>
		/// Picks an album image from the candidates: the first path containing search_hint
		/// (case-insensitive) wins at once, otherwise the largest file seen is used. The result is
		/// made relative to folderX by removing folderX plus a separator; for example, with hint
		/// "D:\M\A\CD", the file "D:\M\A\CD.jpg" matches and "CD.jpg" is returned. An empty
		/// candidate list returns an empty string.
		/// </summary>
		public static string GetImageName(string folderX, IEnumerable<string> ImagesPathX, string search_hint)
		{
			try
			{
				if (ImagesPathX.Count() < 1)
				{
					return string.Empty;
				}
				
				long largestSize = 0;
				string largestImage = string.Empty;
				
				foreach (string path in ImagesPathX)
				{
					FileInfo file = new FileInfo(path);					
					if (file.Length > largestSize)
					{
						largestSize = file.Length;
						largestImage = path;
					}
						
					if (path.ToLower().Contains(search_hint.ToLower()))
					{
						return path.Replace(folderX + Path.DirectorySeparatorChar,string.Empty);
					}
				}
				
				if (largestImage != string.Empty)
				{
					return largestImage.Replace(folderX + Path.DirectorySeparatorChar,string.Empty);
				}
				return string.Empty;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Adds one set of controls per constraint, using byteX as the row index and i (23) as the
		/// row pitch in pixels, so labels sit at y = row*23+8 and inputs at y = row*23+10 (row 2
		/// gives 54 and 56). Control names are a type prefix plus the constraint name ("lbl",
		/// "msk", "txt", "richtxt", "lst", "grp", "chk", "pic"), and the handlers later look
		/// controls up by exactly those names, e.g. "richtxtFolderName" or
		/// "lstAudioFilesProcessed".
		/// </summary>
		public static void BuildFormControlBoxes(Form formX, List<DataValidation.ConstraintX> FormControlX)
		{	
			try
			{
				byte byteX = 0;
				int i = 23;
				foreach (DataValidation.ConstraintX xcontrolX in FormControlX)
				{	
					switch (xcontrolX.Type)
					{	
						
						// A read-only date-masked box with its right-aligned label on the current
						// row.
						case DataValidation.FormControlType.MaskBox:
						
							Label label_mbox = new Label();
							label_mbox.Location = new Point(1, byteX * i + 8);
							label_mbox.ForeColor = Properties.Settings.Default.FontColor;
							label_mbox.Text = AddSpaces(xcontrolX.Name);
							label_mbox.Name = "lbl" + xcontrolX.Name;
							label_mbox.TextAlign = ContentAlignment.MiddleRight;
							label_mbox.BackColor = Color.Transparent;							
							label_mbox.Width = 75;
							formX.Controls.Add(label_mbox);
							
							MaskedTextBox msktxt_mbox = new MaskedTextBox();
							msktxt_mbox.Location = new Point(label_mbox.Width + 2, byteX * i + 10);
							msktxt_mbox.Name = "msk" + xcontrolX.Name;
							msktxt_mbox.Width = 70;
							msktxt_mbox.BackColor = Color.AntiqueWhite;
							msktxt_mbox.TextAlign = HorizontalAlignment.Center;
							msktxt_mbox.Mask = "00/00/0000";
							msktxt_mbox.ReadOnly = true;
							formX.Controls.Add(msktxt_mbox);							
							byteX = (byte)(byteX + 1);
							break;
						
						// A read-only text box on the current row; text boxes such as
						// "txtArtistCount" are later parsed as ID seeds, so their contents must be
						// integers.
						case DataValidation.FormControlType.TextBox:
						
							Label label_tbox = new Label();
							label_tbox.Location = new Point(1, byteX * i + 8);
							label_tbox.ForeColor = Properties.Settings.Default.FontColor;
							label_tbox.Text = AddSpaces(xcontrolX.Name);
							label_tbox.Name = "lbl" + xcontrolX.Name;
							label_tbox.TextAlign = ContentAlignment.MiddleRight;
							label_tbox.BackColor = Color.Transparent;							
							label_tbox.Width = 75;
							formX.Controls.Add(label_tbox);
							
							TextBox txt_tbox = new TextBox();
							txt_tbox.Name = "txt" + xcontrolX.Name;
							txt_tbox.Location = new Point(label_tbox.Width + 2, byteX * i + 10);
							txt_tbox.Width = 60;
							txt_tbox.ReadOnly = true;
							txt_tbox.BackColor = Color.FromArgb(250,235,250);
							formX.Controls.Add(txt_tbox);
							byteX = (byte)(byteX + 1);
							break;
							
						case DataValidation.FormControlType.RichTextBox:
						
							Label label_rtbox = new Label();
							label_rtbox.Location = new Point(1, byteX * i + 8);
							label_rtbox.ForeColor = Properties.Settings.Default.FontColor;
							label_rtbox.Text = AddSpaces(xcontrolX.Name);
							label_rtbox.Name = "lbl" + xcontrolX.Name;
							label_rtbox.TextAlign = ContentAlignment.MiddleRight;
							label_rtbox.BackColor = Color.Transparent;							
							label_rtbox.Width = 75;
							formX.Controls.Add(label_rtbox);
							
							RichTextBox rtxt_rtbox = new RichTextBox();
							rtxt_rtbox.Name = "richtxt" + xcontrolX.Name;
							rtxt_rtbox.Location = new Point(label_rtbox.Width + 2, byteX * i + 10);
							rtxt_rtbox.Multiline = false;
							rtxt_rtbox.ReadOnly = true;
							rtxt_rtbox.Width = 75;
							rtxt_rtbox.Height = 20;
							rtxt_rtbox.ScrollBars = RichTextBoxScrollBars.None;
							rtxt_rtbox.BackColor = Color.FromArgb(250,235,250);
							formX.Controls.Add(rtxt_rtbox);
							byteX = (byte)(byteX + 1);
							break;
							
						// The label and read-only text box go on the row grid, but the list box
						// itself is placed at a fixed spot 198 px from the form's right edge at y
						// 125, independent of the row counter.
						case DataValidation.FormControlType.ListBox:
						
							Label tempLabel = new Label();
							tempLabel.Location = new Point(1, byteX * i + 5);
							tempLabel.ForeColor = Properties.Settings.Default.FontColor;
							tempLabel.Width = 75;
							tempLabel.Text = AddSpaces(xcontrolX.Name);
							tempLabel.Name = "lbl" + xcontrolX.Name;
							tempLabel.TextAlign = ContentAlignment.MiddleRight;
							tempLabel.BackColor = Color.Transparent;							
							formX.Controls.Add(tempLabel);
														
							TextBox txt = new TextBox();
							txt.Name = "txt" + xcontrolX.Name;									
							txt.Location = new Point(tempLabel.Location.X + tempLabel.Width + 2, byteX * i + 10);
							txt.Width = 100;
							txt.ReadOnly = true;
							txt.BackColor = Color.AntiqueWhite;
							formX.Controls.Add(txt);
							
							ListBox lbox = new ListBox();
							lbox.Name = "lst" + xcontrolX.Name;
							
							lbox.Location = new Point(formX.Width - 198,125);
							lbox.Width = 100;
							lbox.Height = 150;
							lbox.BackColor = Color.FromArgb(255,240,255);
							formX.Controls.Add(tempLabel);
							formX.Controls.Add(lbox);
							byteX = (byte)(byteX + 1);
							
							break;
							
						// Radio buttons are named by their raw item text with no prefix, which
						// radioCheckedChangedHandler relies on to find "Other". The row counter is
						// reset to 1 for positions inside the group box and is left one past the
						// last button, so later controls continue from that row. Height is
						// items*20 + 60, or + 90 when an "Other" text box is added; 4 items give
						// 140 or 170.
						case DataValidation.FormControlType.RadioButtonGroup:
						
							GroupBox groupbox = new GroupBox();
							bool b = false;
							int groupbox_height = 60;
							groupbox.Name = "grp" + xcontrolX.Name;
							
							Label tempLbl = new Label();
							tempLbl.Width = 200;
							tempLbl.Text = AddSpaces(xcontrolX.Name);
							tempLbl.Name = "lbl" + xcontrolX.Name;
							tempLbl.Location = new Point(5,10);
							groupbox.Controls.Add(tempLbl);
							byteX = 1;
							
							// The first button lands at y = 1*23+10 = 33, just below the group's
							// label at y 10.
							foreach (string item in xcontrolX.Restriction.RadioList)
							{
								if (item == "Other")
								{
									b = true;
								}
								
								RadioButton rbutton = new RadioButton();
								rbutton.Name = item;
								rbutton.Text = item;
								rbutton.Width = 200;
								rbutton.Location = new Point(10, byteX * i + 10);
								rbutton.CheckedChanged += new EventHandler(radioCheckedChangedHandler);
								groupbox.Controls.Add(rbutton);
								byteX = (byte)(byteX + 1);
							}
							
							// The editable "txtSelectedValue" box exists only in groups that list
							// "Other"; TraverseFolders reads the file extension from this box in
							// "grpFileFormat", so that group needs an "Other" item.
							if (b == true)
							{
								groupbox_height = 90;
								TextBox txtTemp = new TextBox();
								txtTemp.ReadOnly = false;
								txtTemp.Name = "txtSelectedValue";
								txtTemp.Width = 60;
								txtTemp.BackColor = Color.FromArgb(250,235,250);
								txtTemp.Location = new Point(10, byteX * i + 20);
								groupbox.Controls.Add(txtTemp);
							}
							
							groupbox.Height = (xcontrolX.Restriction.RadioList.Length * 20) + groupbox_height;
							groupbox.Width = 90;
							groupbox.BackColor = Color.FromArgb(220,240,220);
							formX.Controls.Add(groupbox);
							break;
							
						// Check boxes use their own 15-px pitch starting at y 67 but share the row
						// counter; AutoCheck is off, so clicks do not toggle them and only code
						// can change their state.
						case DataValidation.FormControlType.CheckBox:
						
							CheckBox checkbox = new CheckBox();
							checkbox.Name = "chk" + xcontrolX.Name;
							checkbox.Text = AddSpaces(xcontrolX.Name);
							checkbox.ForeColor = Properties.Settings.Default.FontColor;
							checkbox.Location = new Point(75, byteX * 15 + 67);
							checkbox.Width = 80;
							checkbox.Height = 15;
							checkbox.BackColor = Color.Transparent;
							checkbox.AutoCheck = false;
							checkbox.TextAlign = ContentAlignment.MiddleLeft;
							formX.Controls.Add(checkbox);
							byteX = (byte)(byteX + 1);
							break;
							
						// Fixed 4:3 image area: 160 high and 160*4/3 = 213 wide by integer
						// division, at a fixed position.
						case DataValidation.FormControlType.PictureBox:
						
							PictureBox pbox = new PictureBox();
							pbox.Name = "pic" + xcontrolX.Name;
							int piccy = 160;
							int piccx = piccy * 4/3;
							pbox.Size = new Size(piccx,piccy);
							pbox.Location = new Point(365, 85);
							pbox.BorderStyle = BorderStyle.Fixed3D;
							pbox.SizeMode = PictureBoxSizeMode.StretchImage;
							formX.Controls.Add(pbox);
							
							byteX = (byte)(byteX + 1);
							break;
					}
				}
			}
			catch (IndexOutOfRangeException ex)
			{
				ErrMsgX(ex);
			}
			catch (OverflowException ex)
			{
				ErrMsgX(ex);
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		/// <summary>
		/// Returns the longest string length, capped at 15; for {"ProcessLogs", "Close"} it returns
		/// 11, and an empty argument list returns 0. A null element throws inside the try and
		/// yields 15.
		/// </summary>
		public static byte GetButtonTextLength(params string[] ButtonAssignment)
		{
			byte byteX = 0;
			try
			{
				foreach (string str in ButtonAssignment)
				{
					if (str.Length > 15)
					{
						byteX = 15;
					}
					else if (str.Length > byteX)
					{
						byteX = (byte) str.Length;
					}
				}
				return byteX;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return 15;
			}
		}
		
		/// <summary>
		/// Chooses width by length: under 11 gives 85, 11 to 15 gives 105, and more gives 115;
		/// since GetButtonTextLength caps at 15, values fed from it give only 85 or 105. The length
		/// is measured before AddSpaces widens the text.
		/// </summary>
		private static sbyte GetButtonWidth(byte LengthX)
		{
			try
			{
				if (LengthX < 11)
				{
					return 85;
				}
				else if (LengthX < 16)
				{
					return 105;
				}
				return 115;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return 115;
			}
		}
		
		/// <summary>
		/// Stacks the buttons at the right edge with a 30-px pitch and 25-px height, all sharing
		/// the width chosen for the longest name. For a 600x400 form and {"ProcessLogs",
		/// "ProcessSummary", "Close"}, the width is 105, left is 600-105-22 = 473, and tops are
		/// 400-(3*30+79) = 231, then 261 and 291. Names become "btn" + name, which the processing
		/// handlers look up; no click handlers are attached here.
		/// </summary>
		public static void BuildButtons(Form formX, string[] ButtonNames)
		{
			try
			{
				sbyte buttonWidth = GetButtonWidth(GetButtonTextLength(ButtonNames));
				int buttonIndex = 0;
				int buttonsLeft = formX.Width - buttonWidth - 22;
				int buttonsTop = formX.Height - (ButtonNames.Length * 30 + 79);
				foreach (string str in ButtonNames)
				{
					Button button = new Button();
					button.Location = new Point(buttonsLeft, buttonsTop + (buttonIndex * 30));
					button.Size = new Size(buttonWidth, 25);
					button.Name = "btn" + str;
					button.Text = AddSpaces(str);
					button.BackColor = Color.FromArgb(242,238,189);
					button.ForeColor = Control.DefaultForeColor;
					button.Visible = true;
					button.Enabled = true;
					formX.Controls.Add(button);
					buttonIndex = buttonIndex + 1;
				}
			}
			catch (IndexOutOfRangeException ex)
			{
				ErrMsgX(ex);
			}
			catch (OverflowException ex)
			{
				ErrMsgX(ex);
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		/// <summary>
		/// Instance method because it uses DialogX; the button's direct parent must be the Form,
		/// and the chosen path is written to "richtxtFolderName" and copied back so the dialog and
		/// the box hold the same text.
		/// </summary>
		public void btnBrowseHandler(object sender, EventArgs e)
		{
			try
			{
				if (DialogX.ShowDialog() == DialogResult.OK)
				{
					if (DialogX.SelectedPath != "")
					{
						Form formX = (Form)((Button)sender).Parent;
						formX.Controls["richtxtFolderName"].Text = DialogX.SelectedPath;
						DialogX.SelectedPath = (formX.Controls["richtxtFolderName"]).Text;
					}
				}
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		/// <summary>
		/// Closes the form that directly contains the button; if the button sits inside another
		/// container, the cast throws and only the error message is shown.
		/// </summary>
		public static void btnCloseHandler(object sender, EventArgs e)
		{
			try
			{
				Form formX = (Form)((Button)sender).Parent;
				formX.Close();
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		/// <summary>
		/// Sizes the rich text box to its content on one 20-px line. The new width is content
		/// height / 14 * content width + 10, capped at 480; content 14 high and 300 wide gives 310,
		/// while 28 high and 300 wide gives 610, which is capped to 480. The handler is detached
		/// from "richtxtFolderName" while Width and Height change, so those changes don't re-invoke
		/// it, and is reattached afterwards.
		/// </summary>
		public static void richTextBox_ContentsResized(object sender, ContentsResizedEventArgs e)
		{
			try
			{
				Control ctlX = ((RichTextBox)sender).Parent;
				((RichTextBox)ctlX.Controls["richtxtFolderName"]).ContentsResized -= new ContentsResizedEventHandler(richTextBox_ContentsResized);
				
				RichTextBox rtxt = (RichTextBox)sender;
				int tempInt = (int)Math.Round(e.NewRectangle.Height / 14d * e.NewRectangle.Width) + 10;
				if (tempInt > 480)
				{
					rtxt.Width = 480;
					rtxt.Height = 20;									
				}
				else
				{
					rtxt.Height = 20;
					rtxt.Width = tempInt;
				}
				
				((RichTextBox)ctlX.Controls["richtxtFolderName"]).ContentsResized += new ContentsResizedEventHandler(richTextBox_ContentsResized);
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		/// <summary>
		/// Runs for both the button being unchecked and the one being checked. Only when the group
		/// contains a radio button named "Other" is the checked button's text copied into the
		/// group's "txtSelectedValue" box, so choosing "Other" puts the literal "Other" there for
		/// the user to overwrite.
		/// </summary>
		public static void radioCheckedChangedHandler(object sender, EventArgs e)
		{
			try
			{
				bool b = false;
				GroupBox groupx = (GroupBox)((RadioButton)sender).Parent;
				foreach (Control ctl in groupx.Controls)
				{
					if (ctl.GetType() == typeof(RadioButton))
					{
						if (ctl.Name == "Other")
						{
							b = true;
							break;
						}
					}
				}
				
				foreach (object item in groupx.Controls)
				{
					if (item.GetType() == typeof(RadioButton))
					{
						RadioButton rbox = (RadioButton)item;
						if (rbox.Checked)
						{
							if (b == true)
							{
								TextBox txt = (TextBox)groupx.Controls["txtSelectedValue"];
								txt.Text = rbox.Text;
							}
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
		}
		
		public static void btnProcessLogsHandler(object sender, EventArgs e)
		{
			// The button's parent must be the Form. The three action buttons are disabled while
			// the job runs on the UI thread, and Refresh repaints the "Processing ..." text right
			// away, since nothing repaints until the handler returns.
			Form formX = (Form)((Button)sender).Parent;
			((Button)formX.Controls["btnProcessLogs"]).Enabled = false;
			((Button)formX.Controls["btnProcessLogs"]).Text = "Processing ...";
			((Button)formX.Controls["btnProcessLogs"]).Refresh();
			((Button)formX.Controls["btnProcessSummary"]).Enabled = false;
			((Button)formX.Controls["btnBrowseFolders"]).Enabled = false;
			try
			{
				// The folder path typed or browsed into the rich text box is the root for the
				// traversal and for the summary file.
				string rootPath = ((RichTextBox)formX.Controls["richtxtFolderName"]).Text;
				if (Directory.Exists(rootPath))
				{
					((ProgressBar)formX.Controls["progressBarX"]).Value = 1;
					// The summary is created or overwritten in the root folder before the
					// traversal and is written even if TraverseFolders returns false;
					// btnProcessSummaryHandler later reads this same file name.
					string tempPath = rootPath + Path.DirectorySeparatorChar + "EAC Log Files Summary.Txt";
					FileStream fs0 = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
					StreamWriter writer1 = new StreamWriter(fs0);
					StringBuilder sbuildX = new StringBuilder();
					bool boolX;
					// Expected units are the folders holding files of the selected extension; the
					// extension comes from the file-format group's "txtSelectedValue" box,
					// lowercased.
					TotalCountX = FolderCount(rootPath, ((GroupBox)formX.Controls["grpFileFormat"]).Controls["txtSelectedValue"].Text.ToLower());
						
					// Scales the estimate before it paces progress: 250 folders become 275, giving
					// ModuloCountX 2, while 40 become 38, giving ModuloCountX 0, which
					// TraverseFolders does not use for totals of 100 or less.
					if (TotalCountX > 100)
					{
						TotalCountX = (int)Math.Round(TotalCountX * 1.10);
					}
					else
					{
						TotalCountX = (int)Math.Round(TotalCountX * 0.95);
					}
					
					ModuloCountX = TotalCountX / 100;
					CounterX = 0;
					// CounterX is passed by ref, so TraverseFolders updates the shared static
					// field as it counts processed folders.
					boolX = TraverseFolders(formX, rootPath, sbuildX, ref CounterX);
					
					// The closing separator terminates the last block; ProcessAudioListingsFile
					// reads each block's final line as this separator.
					sbuildX.AppendLine("________________________________________________________________________________________");
					writer1.Write(sbuildX);
					writer1.Close();
					writer1.Dispose();
					fs0.Close();
					fs0.Dispose();
					
					// The progress bar is reset only when the traversal reports success.
					if (boolX)
					{
						MessageBox.Show("Operation complete.");
						((ProgressBar)formX.Controls["progressBarX"]).Value = 0;
					}
				}
				else
				{
					MessageBox.Show("Select 'BrowseFolder' button to choose a valid folder to store 'EAC Log Files Summary.Txt'");
				}
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
			((Button)formX.Controls["btnProcessLogs"]).Enabled = true;
			((Button)formX.Controls["btnProcessLogs"]).Text = "Process Logs";
			((Button)formX.Controls["btnProcessSummary"]).Enabled = true;
			((Button)formX.Controls["btnBrowseFolders"]).Enabled = true;
		}
		
		public static void btnProcessSummaryHandler(object sender, EventArgs e)
		{
			// Same button-disabling and repaint pattern as btnProcessLogsHandler; the buttons are
			// re-enabled after the try block whatever happens inside it.
			Form formX = (Form)((Button)sender).Parent;
			((Button)formX.Controls["btnProcessSummary"]).Enabled = false;
			((Button)formX.Controls["btnProcessSummary"]).Text = "Processing ...";
			((Button)formX.Controls["btnProcessSummary"]).Refresh();
			((Button)formX.Controls["btnProcessLogs"]).Enabled = false;
			((Button)formX.Controls["btnBrowseFolders"]).Enabled = false;
			
			try
			{
				((ProgressBar)formX.Controls["progressBarX"]).Value = 0;
				// The summary is read from the folder currently in the path box, so it must point
				// to the folder where Process Logs wrote "EAC Log Files Summary.Txt"; if the file
				// is missing, FileMode.Open throws and the IOException catch reports it.
				string rootPath = ((RichTextBox)formX.Controls["richtxtFolderName"]).Text;
				StringBuilder sbuildX = new StringBuilder();
				List<Artist> Artist_List = new List<Artist>();
				List<Album> Album_List = new List<Album>();
				List<Song> Song_List = new List<Song>();
				
				string tempPath = rootPath + Path.DirectorySeparatorChar + "EAC Log Files Summary.Txt";
				FileStream fs0 = new FileStream(tempPath, FileMode.Open, FileAccess.Read);
				StreamReader reader0 = new StreamReader(fs0);
				
				// A first pass counts the summary's lines so that one progress step equals
				// TotalCountX / 100 lines; for 2,500 lines, ModuloCountX is 25.
				CounterX = 0;
				while (!reader0.EndOfStream)
				{
					reader0.ReadLine();
					CounterX = CounterX + 1;
				}
				TotalCountX = CounterX;
				ModuloCountX = TotalCountX / 100;
				
				reader0.Close();
				reader0.Dispose();
				fs0.Close();
				fs0.Dispose();

				// Fills the three lists from the summary; if parsing fails partway, the method
				// returns after a message and the rows gathered so far are still written below.
				ProcessAudioListingsFile(formX, tempPath, rootPath, ref Artist_List, ref  Album_List, ref Song_List, ref CounterX);
				
				// Each output file is overwritten in the root folder and encoded as code page
				// 1252, one record per line with every field, including the last, followed by "¥".
				tempPath = rootPath + Path.DirectorySeparatorChar + "Artists.Txt";
				fs0 = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
				StreamWriter writer1 = new StreamWriter(fs0, Encoding.GetEncoding(1252));
				
				foreach (FormControl.Artist artist in Artist_List)
				{
					// Artist columns: ID, name, organizational category, sub-root path.
					writer1.WriteLine(artist.ID.ToString() + "¥" + artist.Description + "¥" + artist.OrganizationalCategoryID.ToString() + "¥" + artist.SubRootPath + "¥" );
				}
				
				writer1.Close();
				writer1.Dispose();
				fs0.Close();
				fs0.Dispose();
				
				tempPath = rootPath + Path.DirectorySeparatorChar + "Albums.Txt";
				fs0 = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
				writer1 = new StreamWriter(fs0, Encoding.GetEncoding(1252));
				
				foreach (FormControl.Album album in Album_List)
				{
					// Album columns: ID, name, artist ID, the eight property IDs (zero written as
					// empty), disc count, folder name, image name; ArtistID also goes through
					// TranslateNULL, so a zero there would be blank too.
					writer1.WriteLine(album.ID.ToString() + "¥" + album.Description + "¥" +  TranslateNULL(album.ArtistID) + "¥" + TranslateNULL(album.OriginalSourceID) + "¥" + TranslateNULL(album.OriginalPhysicalFormatID) + "¥" + TranslateNULL(album.CurrentFileFormatID) + "¥" + TranslateNULL(album.BitDepthID) + "¥" + TranslateNULL(album.SampleHertzFrequencyID) + "¥" + TranslateNULL(album.CompressionLevelID) + "¥" + TranslateNULL(album.AudioChannelsID) + "¥" + TranslateNULL(album.QualityAttributesID) + "¥" + album.NumberOfDiscs.ToString() + "¥" + album.SubRootPath + "¥" + album.ImageName + "¥" );
				}
				
				writer1.Close();
				writer1.Dispose();
				fs0.Close();
				fs0.Dispose();
				
				
				tempPath = rootPath + Path.DirectorySeparatorChar + "Songs.Txt";
				fs0 = new FileStream(tempPath, FileMode.Create, FileAccess.Write);
				writer1 = new StreamWriter(fs0, Encoding.GetEncoding(1252));
				
				foreach (FormControl.Song song in Song_List)
				{
					// Song columns: ID, title, sort order, album ID, copy quality (zero written as
					// empty), length in seconds, and the fade flag as 1 or 0.
					writer1.WriteLine(song.ID.ToString() + "¥" + song.Description + "¥" + song.SortOrder.ToString() + "¥" +  song.AlbumID.ToString() + "¥" + TranslateNULL(song.CopyQualityID) + "¥" + song.LengthSeconds.ToString() + "¥" + TranslateBool(song.FadeInFadeOutDependency).ToString() + "¥" );
				}
				
				writer1.Close();
				writer1.Dispose();
				fs0.Close();
				fs0.Dispose();
				
				MessageBox.Show("Operation complete.");
				((ProgressBar)formX.Controls["progressBarX"]).Value = 0;
			}
			catch (IOException ex)
			{
				ErrMsgX(ex);
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
			}
			((Button)formX.Controls["btnProcessSummary"]).Enabled = true;
			((Button)formX.Controls["btnProcessSummary"]).Text = "Process Summary";
			((Button)formX.Controls["btnProcessLogs"]).Enabled = true;
			((Button)formX.Controls["btnBrowseFolders"]).Enabled = true;
		}
		
		/// <summary>
		/// Parses the summary written by TraverseFolders, one album block per loop pass, reading
		/// lines in a fixed order: separator, blank, parent-folder path, blank, folder name, blank,
		/// audio file names until a blank, track length lines until a blank, image line, blank,
		/// next separator. Changing the block layout in TraverseFolders requires matching changes
		/// to these reads. i counts lines consumed and is reported if parsing throws.
		/// </summary>
		public static void ProcessAudioListingsFile(Form formX, string AudioListingFilePath, string CurrentDirectory, ref List<Artist> Artist_List, ref List<Album> Album_List, ref List<Song> Song_List, ref int CounterX)
		{
			int i = 0;				
			StreamReader reader0 = null;
			try
			{
				string tempPath;
				string tempString = string.Empty;
				int foundArtistID = 0;
				// Artist, Album and Song are structs, so each Add stores a copy, and reusing one
				// variable per kind across blocks doesn't alter earlier list entries.
				Artist artist = new Artist();
				Album album = new Album();
				Song song = new Song();
				List<FormControl.Song> tempListOfSongs = new List<Song>();
				StringBuilder tempStringBuilder = new StringBuilder();
				string stringX = string.Empty;			
				FileStream fs0 = new FileStream(AudioListingFilePath, FileMode.Open, FileAccess.Read);
				reader0 = new StreamReader(fs0);
				int tempInt = 0;
				int _tempCounter = 0;
				
				//Set IDs
				artist.ID = int.Parse(((TextBox)formX.Controls["txtArtistCount"]).Text);
				// These IDs, like the artist ID just above, start from the numbers in the form's
				// count boxes and are incremented before each use, so new records begin at seed +
				// 1; the boxes are updated as IDs grow, so a later run continues the numbering.
				album.ID = int.Parse(((TextBox)formX.Controls["txtAlbumCount"]).Text);
				song.ID = int.Parse(((TextBox)formX.Controls["txtSongCount"]).Text);
				
				// Consumes the first block's separator line; each pass ends by reading the next
				// separator.
				reader0.ReadLine();
				i = i + 1;
				
				int CounterY = 0;
				int linesSinceIncrement = 0;
				while (!reader0.EndOfStream)
				{
					//Increment progress bar
					CounterX = i - CounterY;
					CounterY = i;
					linesSinceIncrement = linesSinceIncrement + CounterX;				
					if (linesSinceIncrement >= ModuloCountX)
					{
						((ProgressBar)formX.Controls["progressBarX"]).Increment(1);
						linesSinceIncrement = linesSinceIncrement - ModuloCountX;
					}
					
					reader0.ReadLine();
					i = i + 1;
					
					//Obtain audio files' properties
					tempStringBuilder.Clear();
					// Parent-folder line of the block, relative to the root except for folders
					// directly under the root, where it is the root path itself.
					tempPath = reader0.ReadLine().Trim();
					tempStringBuilder.Append(tempPath);
					i = i + 1;
					
					artist.SubRootPath = tempStringBuilder.ToString().Replace(AudioListingFilePath + Path.DirectorySeparatorChar ,string.Empty).Replace(CurrentDirectory + Path.DirectorySeparatorChar ,string.Empty);
					
					reader0.ReadLine();
					i = i + 1;
					
					tempStringBuilder.Clear();
					tempString = tempStringBuilder.Append(reader0.ReadLine().Trim()).ToString();
					i = i + 1;
					// The category comes from the first character of the parent-folder line.
					artist.OrganizationalCategoryID = GetOrganizationalID(tempPath);
					
					// A folder name like "Artist X - Album Y" splits at the first " - " into
					// artist "Artist X" and album "Album Y".
					if (tempString.Contains(" - "))
					{
						_tempCounter = tempString.IndexOf(" - ");
						artist.Description = tempString.Substring(0,_tempCounter);
						album.Description = tempString.Substring(_tempCounter + 3);
						foundArtistID = FindArtist(ref Artist_List, artist.Description);
					}
					else
					{
						// && binds tighter than ||, so this matches names up to 7 characters
						// containing "Disc", any name containing "Disk", or names up to 9
						// characters containing "Volume". For parent "Rock\Artist X - Album Y" and
						// folder "Disc 2", the artist is "Artist X" and the album is "Album Y Disc
						// 2". If the parent's last segment has no " - ", the Substring throws and
						// ends the whole run through the catch.
						if (tempString.Length <= 7 && tempString.Contains("Disc") || tempString.Contains("Disk") || tempString.Length <= 9 && tempString.Contains("Volume"))
						{
							stringX = tempPath.Substring(tempPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
							artist.Description = stringX.Substring(0,stringX.IndexOf(" - "));
							album.Description = tempPath.Substring(tempPath.IndexOf(" - ") + 3) + " " + tempString;
						}
						else
						{
							artist.Description = tempString;
							album.Description = string.Empty;
						}
						foundArtistID = FindArtist(ref Artist_List, artist.Description);
						
						((TextBox)formX.Controls["txtAlbumCount"]).Text = album.ID.ToString();
						((TextBox)formX.Controls["txtAlbumCount"]).Refresh();
					}
					
					// A new artist gets the next ID and is added once; a repeated name reuses the
					// stored ID for the album.
					if (foundArtistID == 0)
					{
						artist.ID = artist.ID + 1;
						album.ArtistID = artist.ID;
						
						((TextBox)formX.Controls["txtArtistCount"]).Text = artist.ID.ToString();
						((TextBox)formX.Controls["txtArtistCount"]).Refresh();
						
						Artist_List.Add(artist);
					}
					else
					{
						album.ArtistID = foundArtistID;
					}
					
					album.ID = album.ID + 1;
					((TextBox)formX.Controls["txtAlbumCount"]).Text = album.ID.ToString();
					((TextBox)formX.Controls["txtAlbumCount"]).Refresh();
					
					// Album SubRootPath is the folder-name line read into the builder above.
					album.SubRootPath = tempStringBuilder.ToString();
					tempListOfSongs.Clear();
					
					reader0.ReadLine();
					i = i + 1;
					
					tempStringBuilder.Clear();
					// First audio file name, e.g. "01 Title.flac" after trimming; the song loop
					// runs until the blank line that ends the list.
					tempStringBuilder.Append(reader0.ReadLine().Trim());
					i = i + 1;
					
					((ListBox)formX.Controls["lstAudioFilesProcessed"]).Items.Clear();
					
					while (tempStringBuilder.ToString() != string.Empty)
					{
						song.ID = song.ID + 1;
						((TextBox)formX.Controls["txtSongCount"]).Text = song.ID.ToString();
						((TextBox)formX.Controls["txtSongCount"]).Refresh();
						song.AlbumID = album.ID;
						// File names must start with two digits and one separator character: "01
						// Title.flac" gives SortOrder 1 and title "Title", taken from position 3
						// up to the last dot. Any other shape throws and ends the run.
						song.SortOrder = short.Parse(tempStringBuilder.ToString().Substring(0,2));
						_tempCounter = tempStringBuilder.ToString().LastIndexOf(".");
						song.Description = tempStringBuilder.ToString().Substring(3, _tempCounter - 3);
						((ListBox)formX.Controls["lstAudioFilesProcessed"]).Items.Add(song.Description);
						((ListBox)formX.Controls["lstAudioFilesProcessed"]).Refresh();
						song.FadeInFadeOutDependency = false;
						
						tempStringBuilder.Clear();
						tempStringBuilder.Append(reader0.ReadLine().Trim());
						i = i + 1;
						
						// Songs wait in tempListOfSongs until a length line is matched to them,
						// and only then reach Song_List.
						tempListOfSongs.Add(song);
					}
					
					tempStringBuilder.Clear();
					// First track line, e.g. "01 Length 04:35.20 - Copy Quality Good"; this loop
					// also ends at a blank line.
					tempStringBuilder.Append(reader0.ReadLine().Trim());
					i = i + 1;
					
					Song _song = new Song();
					int lengthIndex = 0;
					int songIndex = 0;
					
					while (tempStringBuilder.ToString() != string.Empty)
					{
						lengthIndex = lengthIndex + 1;
						songIndex = 0;
						tempInt = short.Parse(tempStringBuilder.ToString().Substring(0,2));
							
						foreach (Song querySong in tempListOfSongs)
						{
							songIndex = songIndex + 1;
							// The nth length line is paired with the nth song by position, not by
							// the track number at its start; extra length lines add nothing, and
							// songs without a length line are not written.
							if (lengthIndex == songIndex)
							{
								_song = new Song();
								_song.AlbumID = querySong.AlbumID;
								_song.Description = querySong.Description;
								_song.FadeInFadeOutDependency = querySong.FadeInFadeOutDependency;
								_song.ID = querySong.ID;
								_song.SortOrder = querySong.SortOrder;
								
								// "01 Length " is exactly 10 characters as written by
								// TraverseFolders, so this leaves "04:35.20 - Copy Quality Good".
								tempString = tempStringBuilder.ToString().Substring(10);
								
								// Top-grade tracks carry no suffix, so the last three characters
								// are cut: "04:35.20" becomes "04:35", and the empty grade text
								// gives quality ID 1.
								if (tempString.LastIndexOf("-") == -1)
								{
									tempString = tempString.Substring(0,tempString.Length - 3);
									_song.CopyQualityID = DetermineCopyQuality(string.Empty);
								}
								else
								{
									_song.CopyQualityID = DetermineCopyQuality(tempString);
									// The grade is read from the whole text, then everything from
									// 4 characters before the dash is dropped: the dash in
									// "04:35.20 - Copy Quality Good" is at 9, so "04:35" remains.
									tempString = tempString.Substring(0,tempString.LastIndexOf("-") - 4);
								}
								
								// "0:04:35" parses as hours:minutes:seconds, giving 275 seconds.
								TimeSpan ts = TimeSpan.Parse("0:" + tempString);
							
								_song.LengthSeconds = (int)ts.TotalSeconds;
								Song_List.Add(_song);
								break;
							}
						}
						
						tempStringBuilder.Clear();
						tempStringBuilder.Append(reader0.ReadLine().Trim());
						i = i + 1;
					}
					
					tempStringBuilder.Clear();
					tempStringBuilder.Append(reader0.ReadLine().Trim());
					i = i + 1;
					// Image line: a file name relative to the album folder or its parent, or the
					// text "Album Art Not Found.", stored as is.
					album.ImageName = tempStringBuilder.ToString();
						
					//Get Physical Media and Audio Properties
					album.AudioChannelsID = GetControlValueIndex(formX, "grpAudioChannels");
					// These radio-group lookups, with the one just above, give every album in a
					// run the same property IDs taken from the form's current selections.
					album.BitDepthID = GetControlValueIndex(formX, "grpBitDepth");
					album.CompressionLevelID = GetControlValueIndex(formX, "grpCompressionLevel");
					album.CurrentFileFormatID = GetControlValueIndex(formX, "grpFileFormat");
					// Disc count is fixed at 1; multi-disc folders become separate albums with the
					// disc name appended.
					album.NumberOfDiscs = 1;
					album.OriginalPhysicalFormatID = GetControlValueIndex(formX, "grpPhysicalFormat");
					album.OriginalSourceID = GetControlValueIndex(formX, "grpSource");
					album.QualityAttributesID = GetControlValueIndex(formX, "grpQualityAttributes");
					album.SampleHertzFrequencyID = GetControlValueIndex(formX, "grpSampleHertzFrequency");				
					Album_List.Add(album);
					
					// Skips the blank line after the image and reads the next separator, leaving
					// the stream at the next block's first blank line.
					reader0.ReadLine();
					i = i + 1;
					tempStringBuilder.Clear();
					tempStringBuilder.Append(reader0.ReadLine().Trim());     
					i = i + 1;
				}
			}
			catch (Exception ex)
			{
				// Reports how many summary lines were read before the failure and stops; the lists
				// keep whatever was added.
				ErrMsgX(ex, i.ToString());
				return;
			}
			finally
			{
				// Closing the reader also closes the FileStream it wraps.
				if (reader0 != null)
				{
					reader0.Close();
				}
			}
		}
		
		/// <summary>
		/// Reads one log in two fixed-layout passes, a TOC table and then a per-track extraction
		/// section, and adds one merged TrackProperties per track to AllTrackProperties. Values are
		/// cut from exact character columns with Read, so any shift in the log layout misaligns
		/// every later field. The list is filled only after both passes finish, so on any exception
		/// it stays empty and TraverseFolders writes no track lines for that folder.
		/// </summary>
		public static void ProcessLogFile(string LogFilePath, int AudioFilesCount, List<DataValidation.TrackProperties> AllTrackProperties)
		{
			try
			{
				// Both arrays have one extra slot so that track k sits at index k; slot 0 is
				// unused.
				DataValidation.TrackProperties[] TocTracks = new DataValidation.TrackProperties[AudioFilesCount + 1];
				DataValidation.TrackProperties[] ExtractedTracks = new DataValidation.TrackProperties[AudioFilesCount + 1];
				
				FileStream fs0 = new FileStream(LogFilePath, FileMode.Open, FileAccess.Read);
				StreamReader reader0 = new StreamReader(fs0);
				
				string stringX = string.Empty;
				StringBuilder tempStringBuilder = new StringBuilder();
				string tempString = string.Empty;
				int tempInt = 0;
				
				//Get Properties from CD section
				while (!tempString.Contains("TOC of the extracted CD"))
				{
					// Skips to the TOC heading; if it never appears, ReadLine returns null at end
					// of file and the Contains test throws into the catch.
					tempString = reader0.ReadLine();
				}
				// Skips the three lines between the heading and the first TOC row.
				reader0.ReadLine();
				reader0.ReadLine();
				reader0.ReadLine();

				// Each TOC row is read by column: 10 characters of track number, 14 skipped, then
				// 9 characters of length, with the rest of the line discarded.
				for (int i = 1; i <= AudioFilesCount; i++)
				{
					char[] charArr1 = new char[10];
					reader0.Read(charArr1,0,10);
					tempString = new string(charArr1);
					// int.Parse accepts the padded column, e.g. "         1" gives 1.
					tempInt = int.Parse(tempString);
					if (tempInt != i)
					{
						stringX = "Questionable Audio Quality";
					}
					TocTracks[i].TrackNumber = tempInt;
					charArr1 = new char[14];
					reader0.Read(charArr1,0,14);
					charArr1 = new char[9];
					reader0.Read(charArr1,0,9);
					tempString = new string(charArr1);
					TocTracks[i].Length = tempString;
					reader0.ReadLine();
				}
				
				//Get Problem Sectors
				while (!tempString.Contains("Track"))
				{
					// Moves forward to the first line mentioning "Track", where the per-track
					// sections begin.
					tempString = reader0.ReadLine();
				}
				
				// Each track section starts two lines on; the line read tells whether alternate,
				// suspicious or pre-gap lines must be skipped before the fixed quality columns.
				for (int k = 1; k <= AudioFilesCount; k++)
				{
					tempString = reader0.ReadLine();
					tempString = reader0.ReadLine();
					
					if (tempString.Contains("Alternate"))
					{
						stringX = stringX + " Alternate";
						if (k != AudioFilesCount)
						{
							tempString = reader0.ReadLine();
							tempString = reader0.ReadLine();
							
							if (tempString.Contains("Pre-gap"))
							{
								reader0.ReadLine();
								reader0.ReadLine();
							}
							else if (!tempString.Contains("Peak"))
							{
								stringX = stringX + tempString;
								reader0.ReadLine();
								reader0.ReadLine();
								// Goes to the next track without reading the quality columns,
								// leaving this track's extraction fields at their default values.
								continue;
							}
						}
						else
						{
							tempString = reader0.ReadLine();
							tempString = reader0.ReadLine();
							stringX = stringX + tempString;
							// For the last track the loop ends here, leaving that track's
							// extraction fields at their default values.
							break;
						}
					}
					else
					{
						tempString = reader0.ReadLine();
						tempString = reader0.ReadLine();

						// All consecutive "Suspicious" lines are skipped, then one more line.
						if (tempString.Contains("Suspicious"))
						{
							stringX = stringX + " Suspicious";
							
							while (tempString.Contains("Suspicious"))
							{
								tempString = reader0.ReadLine();
							}
							
							reader0.ReadLine();
						}
						else if (tempString.Contains("Pre-gap"))
						{
							reader0.ReadLine();
							reader0.ReadLine();
						}
					}

					//Get Quality section
					char[] charArr2 = new char[11];
					// An 11-character column containing "Track" means no speed line, so speed is
					// 0; otherwise 10 characters are skipped, 5 are parsed as speed, and 18 are
					// skipped on the next line.
					reader0.Read(charArr2,0,11);
					tempString = new string(charArr2);
					
					if (tempString.Contains("Track"))
					{
						ExtractedTracks[k].ExtractionSpeed = 0f;
						charArr2 = new char[7];
						reader0.Read(charArr2,0,7);
					}
					else
					{
						charArr2 = new char[10];
						reader0.Read(charArr2,0,10);
						charArr2 = new char[5];
						reader0.Read(charArr2,0,5);
						tempString = new string(charArr2);
						// Single.Parse uses the current culture, so the log's decimal separator
						// must match it.
						ExtractedTracks[k].ExtractionSpeed = Single.Parse(tempString);
						reader0.ReadLine();
						charArr2 = new char[18];
						reader0.Read(charArr2,0,18);
					}
					
					charArr2 = new char[6];
					reader0.Read(charArr2,0,6);
					tempString = new string(charArr2);
					// Quality is the 6-character column that follows, e.g. "99.8" plus padding.
					ExtractedTracks[k].Quality = Single.Parse(tempString);
					reader0.ReadLine();

					charArr2 = new char[13];
					reader0.Read(charArr2,0,13);
					tempString = new string(charArr2);
					
					//Get CRC Status
					if (tempString.Contains("Test CRC"))
					{
						// Reads the 9-character test CRC, then the 9-character copy CRC from the
						// next line after a 13-character prefix.
						charArr2 = new char[9];
						reader0.Read(charArr2,0,9);
						tempString = new string(charArr2);
						reader0.ReadLine();
						charArr2 = new char[13];
						reader0.Read(charArr2,0,13);
						charArr2 = new char[9];
						reader0.Read(charArr2,0,9);
						string tempString_2 = new string(charArr2);
						// CRCIntegrity is true only when the two CRC columns match character for
						// character; a track without a "Test CRC" line gets false.
						if (tempString == tempString_2)
						{
							ExtractedTracks[k].CRCIntegrity = true;
						}
						else
						{
							ExtractedTracks[k].CRCIntegrity = false;
						}
					}
					else
					{
						ExtractedTracks[k].CRCIntegrity = false;
					}

					reader0.ReadLine();
					
					//Get AccurateRip section
					tempString = reader0.ReadLine();
					
					// The next two lines set Accurate from an "Accurately ripped" marker and
					// CopyOK from any "OK" in the copy line.
					if (tempString.Contains("Accurately ripped"))
					{
						ExtractedTracks[k].Accurate = true;
					}
					else
					{
						ExtractedTracks[k].Accurate = false;
					}

					//Get Copy section
					tempString = reader0.ReadLine();

					if (tempString.Contains("OK"))
					{
						ExtractedTracks[k].CopyOK = true;
					}
					else
					{
						ExtractedTracks[k].CopyOK = false;
					}

					// Two lines separate one track's section from the next; there are none after
					// the last.
					if (k != AudioFilesCount)
					{
						tempString = reader0.ReadLine();
						tempString = reader0.ReadLine();
					}
				}
				
				reader0.Close();
				reader0.Dispose();
				
				//Define proper quality, accuracy, etc
				
				for (int l = 1; l <= TocTracks.Length - 1; l++)
				{
					// Merges the TOC number and length with the extraction results for the same
					// index into one record per track.
					DataValidation.TrackProperties TrackProperties1 = new DataValidation.TrackProperties();
					TrackProperties1.TrackNumber = TocTracks[l].TrackNumber;
					TrackProperties1.Length = TocTracks[l].Length;
					TrackProperties1.ExtractionSpeed = ExtractedTracks[l].ExtractionSpeed;
					TrackProperties1.Quality = ExtractedTracks[l].Quality;
					TrackProperties1.CRCIntegrity = ExtractedTracks[l].CRCIntegrity;
					TrackProperties1.Accurate = ExtractedTracks[l].Accurate;
					TrackProperties1.CopyOK = ExtractedTracks[l].CopyOK;
					AllTrackProperties.Add(TrackProperties1);
				}

			}
			catch (Exception ex)
			{
				// Any parse or I/O error is reported here and leaves AllTrackProperties unchanged.
				ErrMsgX(ex);
			}
			return;
		}
		
		/// <summary>
		/// Recursively visits subfolders, and for each one holding both audio files of the selected
		/// extension and a .log file appends a summary block to stringbuilderX. Folders lacking
		/// either are searched deeper instead. counterX is bound by the caller to the static
		/// CounterX and counts album folders found, which drives the progress bar.
		/// </summary>
		public static bool TraverseFolders(Form formX, string CurrentDirectory, StringBuilder stringbuilderX, ref int counterX)
		{
			try
			{
				// The extension comes from the file-format group's "txtSelectedValue" box, and the
				// root path from the folder box.
				string fileFormat = ((GroupBox)formX.Controls["grpFileFormat"]).Controls["txtSelectedValue"].Text;
				string rootPath = formX.Controls["richtxtFolderName"].Text;	
				foreach (string path in Directory.GetDirectories(CurrentDirectory))
				{
					// The extension is checked only when a subfolder exists; an empty "Other"
					// placeholder or anything longer than 4 characters stops the whole traversal
					// with a message and returns false.
					if (fileFormat == "Other" || fileFormat == string.Empty || fileFormat.Length > 4)
					{
						MessageBox.Show("Select file type from radio button list. If 'Other' format selected then type in file format in text box (no * or periods)");
						return false;
					}
					else
					{
						// Sorted by path, so files with two-digit prefixes appear in track order,
						// matching the TOC rows parsed from the log.
						string[] audioFiles = Directory.GetFiles(path, "*." + fileFormat.ToLower()).OrderBy(f => f).ToArray();
						string[] logFile = Directory.GetFiles(path, "*.log");
						
						if (audioFiles.GetLength(0) == 0 || logFile.Length == 0)
						{
							// The nested call's result is not checked, so a failure inside a
							// deeper folder doesn't stop the sibling folders.
							TraverseFolders(formX, path, stringbuilderX, ref counterX);
						}
						else
						{
							counterX = counterX + 1;
							((ListBox)formX.Controls["lstAudioFilesProcessed"]).Items.Clear();
							foreach (string _item in audioFiles)
							{
								((ListBox)formX.Controls["lstAudioFilesProcessed"]).Items.Add(_item.Replace(CurrentDirectory + Path.DirectorySeparatorChar,string.Empty));
							}
							((ListBox)formX.Controls["lstAudioFilesProcessed"]).Refresh();

							// With more than 100 units, one step is taken every ModuloCountX
							// folders; otherwise each folder adds 100 / TotalCountX steps, e.g. 38
							// gives 2.
							if (TotalCountX > 100)
							{
								if ((counterX % ModuloCountX) == 0)
								{
									((ProgressBar)formX.Controls["progressBarX"]).Increment(1);
								}
							}
							else
							{
								((ProgressBar)formX.Controls["progressBarX"]).Increment(100 / TotalCountX);
							}
								
							// Block layout read back by ProcessAudioListingsFile: separator,
							// blank, parent path relative to root, blank, folder name, blank,
							// indented audio files, blank, indented track lines, blank, image
							// line, blank. The blank lines end each list there, so the order and
							// blanks must stay in step with that reader.
							stringbuilderX.AppendLine("________________________________________________________________________________________");
							stringbuilderX.AppendLine();
							stringbuilderX.AppendLine(CurrentDirectory.Replace(rootPath + Path.DirectorySeparatorChar , string.Empty));
							stringbuilderX.AppendLine();
							stringbuilderX.AppendLine(path.Replace(CurrentDirectory + Path.DirectorySeparatorChar, ""));
							stringbuilderX.AppendLine();
							
							// Image candidates are matched by extension, case-insensitively.
							IEnumerable<String> query = Directory.GetFiles(path, "*.*").Where(s => s.ToLower().EndsWith(".jpg") || s.ToLower().EndsWith(".bmp") || s.ToLower().EndsWith(".png") || s.ToLower().EndsWith(".gif") || s.ToLower().EndsWith(".jpeg"));

							// If imagefile not found within audiofile folder, traverse up one directory to find it
							string imagePath = path;
							// When the album folder has no images, the parent folder is searched,
							// and the name is then made relative to the parent.
							if (query.Count() < 1)
							{
								string path_temp = Directory.GetParent(path).ToString();
								query = Directory.GetFiles(path_temp, "*.*").Where(s => s.ToLower().EndsWith(".jpg") || s.ToLower().EndsWith(".bmp") || s.ToLower().EndsWith(".png") || s.ToLower().EndsWith(".gif") || s.ToLower().EndsWith(".jpeg"));
								imagePath = path_temp;
							}

							// The hint is the log path without ".log", so an image named like the
							// log file is preferred over the largest image.
							string imagefile = GetImageName(imagePath, query, logFile[0].Replace(".log",string.Empty));
							
							List<DataValidation.TrackProperties> AllTrackProperties = new List<DataValidation.TrackProperties>();
							
							// Passes the number of audio files as the expected track count; the
							// log must list at least that many tracks for its fixed reads to line
							// up.
							ProcessLogFile(logFile[0],audioFiles.GetLength(0), AllTrackProperties);
							foreach (string _item in audioFiles)
							{
								stringbuilderX.AppendLine("   " + _item.Replace(path + Path.DirectorySeparatorChar ,""));
							}
							stringbuilderX.AppendLine();
							
							string tempX;
							
							foreach (DataValidation.TrackProperties trackproperties in AllTrackProperties)
							{
								// Grades a track in order, first match wins; the top grade gets no
								// suffix. Example: quality 99.5, CRC match, accurate, copy OK,
								// speed 2.0 fails the first group (needs above 99.6, above 99.8
								// with speed under 1, or above 99.7 with speed over 1) and the
								// next test (needs Accurate false), then meets the 99.4 / speed ≥
								// 1 test and becomes "Excellent".
								if (trackproperties.CRCIntegrity == true && trackproperties.Quality > 99.6 && trackproperties.Accurate == true && trackproperties.CopyOK == true || trackproperties.Quality > 99.8 && trackproperties.ExtractionSpeed < 1 && trackproperties.CopyOK == true || trackproperties.Quality > 99.7 && trackproperties.ExtractionSpeed > 1 && trackproperties.CopyOK == true)
								{
									tempX = "";
								}
								else if (trackproperties.CRCIntegrity == true && trackproperties.Quality > 99.7 && trackproperties.Accurate == false && trackproperties.CopyOK == true  && trackproperties.ExtractionSpeed >= 1)
								{
									tempX = " - Copy Quality Excellent";
								}
								else if (trackproperties.CRCIntegrity == true && trackproperties.Quality > 99.4 && trackproperties.Accurate == true && trackproperties.CopyOK == true && trackproperties.ExtractionSpeed >= 1)
								{
									tempX = " - Copy Quality Excellent";
								}
								else if (trackproperties.CRCIntegrity == true && trackproperties.Quality > 99.4 && trackproperties.Accurate == true && trackproperties.CopyOK == true && trackproperties.ExtractionSpeed < 1)
								{
									tempX = " - Copy Quality Very Good";
								}
								else if (trackproperties.CRCIntegrity == true && trackproperties.Quality > 98 && trackproperties.Accurate == true && trackproperties.CopyOK == true)
								{
									tempX = " - Copy Quality Good";
								}
								else
								{
									tempX = " - Copy Quality Questionable";
								}
								// Written as "   01 Length 04:35.20 - Copy Quality Good"; after
								// trimming, the number plus " Length " is the 10-character prefix
								// that ProcessAudioListingsFile cuts off.
								stringbuilderX.AppendLine("   " + trackproperties.TrackNumber.ToString("D2") + " Length " + trackproperties.Length.Trim() + tempX);	
							}
							stringbuilderX.AppendLine();
							
							// The image line is never empty, so the image entry is a single line
							// whatever the search found.
							if (imagefile != string.Empty)
							{
								stringbuilderX.AppendLine(imagefile);
							}
							else
							{
								stringbuilderX.AppendLine("Album Art Not Found.");
							}
							stringbuilderX.AppendLine();
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrMsgX(ex);
				return false;
			}
		}
	}
}
