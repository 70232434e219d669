/*
 * Lets a test click a button whose handler opens modal boxes without hanging, because the Idle
 * handler, attached only for this click, closes each box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WindowsAppDataConverter.Tests
{
    // Clicks a button of the shown form and closes each message box it opens, keeping their texts.
    static class Ui
    {
        public static List<string> Click(Form form, string button)
        {
            var texts = new List<string>();
            EventHandler closer = (s, e) =>
            {
                // ToArray takes a snapshot because closing a box changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().ToArray().Where(f => f.Modal))
                {
                    // Reads a private field of that name by reflection, and if the box's type
                    // lacks it, a null text is recorded.
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.Close();
                }
            };
            Application.Idle += closer;
            try { ((Button)form.Controls[button]).PerformClick(); }
            finally { Application.Idle -= closer; }
            return texts;
        }
    }
}
