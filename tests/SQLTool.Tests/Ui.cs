using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLTool.Tests
{
    /// <summary>
    /// Reaches a form's private controls and handlers, as the designer wires them.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, Private).GetValue(form);
        }

        /// <summary>
        /// Calls a form's event handler, closes each MessageBox that it shows and gives their texts.
        /// With until, messages are handled after the call until it is true.
        /// </summary>
        public static List<string> Call(object form, string handler, Func<bool> until = null)
        {
            var texts = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        box.Close();
                    }
                };
                timer.Start();
                form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { form, EventArgs.Empty });
                while (until != null && !until()) Application.DoEvents();
            }
            return texts;
        }
    }
}
