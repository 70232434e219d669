using System;
using System.Windows.Forms;

namespace WindowsAppDataConverter
{
    /// <summary>
    /// Holds methods and structures related to the validation and storage of data
    /// </summary>
    public static class DataValidation
    {
        /// <summary>
        /// Members take the values 0 through 6 in the order declared, so inserting or reordering
        /// entries changes any stored or compared number.
        /// </summary>
        public enum FormControlType : int { TextBox, RichTextBox, RadioButtonGroup, CheckBox, MaskBox, ListBox, PictureBox };

        /// <summary>
        /// Limits the range of accepted values for the particular constraint.
        /// </summary>
        public struct DataRestriction
        {
            public bool UserEdit;
            public bool Auto;
            public int Min;
            /// <summary>
            /// Null in a default-initialized restriction.
            /// </summary>
            public string[] RadioList;
        }

        /// <summary>
        /// The data used to check the when saving any data entered in the various forms.
        /// Restrictions on each given constraint is also set here
        /// </summary>
        public struct ConstraintX
        {
            public string Name;
            public FormControlType Type;
            public string Table;
            public string KeyName;
            /// <summary>
            /// Copying a ConstraintX copies this struct too, but both copies still share the same
            /// RadioList array.
            /// </summary>
            public DataRestriction Restriction;
        }

        /// <summary>
        /// All the data entered at the track level of the form
        /// </summary>
        public struct TrackProperties
        {
            public int TrackNumber;
            public string Length;
            public float ExtractionSpeed;
            public float Quality;
            public bool CRCIntegrity;
            public bool Accurate;
            public bool CopyOK;
        };
    }
}
