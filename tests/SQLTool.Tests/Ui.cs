using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SQLTool.Tests
{
    /// <summary>
    /// Reaches a form's private controls and handlers, as the designer wires them.
    /// </summary>
    internal static class Ui
    {
        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Call(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, System.EventArgs.Empty });
        }
    }
}
