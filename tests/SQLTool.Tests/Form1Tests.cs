/*
 * Checks Form1 and FontLightEffect without a database: loading saved settings, switching the
 * authentication choice, the background server search, the logo click tint and the glowing text
 * image. Each form test shows the form before reading or changing controls, so its load-time work
 * has already run. The server search test waits for _SearchThread to end before it reads the
 * result, and the logo test pumps messages and places the cursor before the click handler runs.
 */
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace SQLTool.Tests
{
    /// <summary>
    /// This class carries no Server collection attribute, so its tests take no server fixture.
    /// </summary>
    public class Form1Tests
    {
        [Fact]
        public void LoadsSavedSettingsAndCopyright()
        {
            using (var form = new Form1())
            {
                form.Show();
                // After Show, each control must hold the matching Settings.Default value.
                Assert.Equal(Settings.Default.DataSource, Ui.Get<ComboBoxEx>(form, "cbServer").Text);
                Assert.Equal(Settings.Default.IdentityVerification, Ui.Get<ComboBoxEx>(form, "cbIdentityVerification").SelectedItem.ToString());
                Assert.Equal(Settings.Default.UserID, Ui.Get<TextBoxX>(form, "tbUserID").Text);
                Assert.Equal(Settings.Default.Type, Ui.Get<ComboBoxEx>(form, "cbType").SelectedItem.ToString());
                Assert.NotNull(Ui.Get<PictureBox>(form, "pb").Image);
            }
        }

        [Fact]
        public void WindowsAuthenticationDisablesAndClearsLogin()
        {
            using (var form = new Form1())
            {
                form.Show();
                Ui.Get<ComboBoxEx>(form, "cbIdentityVerification").SelectedIndex = 0;
                var cbDatabase = Ui.Get<ComboBoxEx>(form, "cbDatabase");
                // cbDatabase and tbPassword are given content first, so switching to index 1 has
                // something to clear.
                cbDatabase.Items.Add("master");
                cbDatabase.Enabled = true;
                Ui.Get<TextBoxX>(form, "tbPassword").Text = "secret";

                Ui.Get<ComboBoxEx>(form, "cbIdentityVerification").SelectedIndex = 1;

                foreach (var box in new[] { Ui.Get<TextBoxX>(form, "tbUserID"), Ui.Get<TextBoxX>(form, "tbPassword") })
                {
                    Assert.False(box.Enabled);
                    Assert.Equal("", box.Text);
                }
                Assert.Empty(cbDatabase.Items);
                Assert.False(cbDatabase.Enabled);
                Assert.False(Ui.Get<ButtonX>(form, "btnConnection").Enabled);
            }
        }

        [Fact]
        public void ServerListThatCannotBeHadIsToldAndUncovered()
        {
            using (var form = new Form1())
            {
                form.Show();
                // Mono's SqlDataSourceEnumerator cannot list servers.
                var texts = Ui.Call(form, "btnGetSQLDataSource_Click", () => !Ui.Get<Thread>(form, "_SearchThread").IsAlive);

                // Exactly one message is expected once the thread has ended, and every control of
                // type Layer on the panel must then be hidden.
                Assert.Equal(new[] { "无法获取网络中的SQL Server列表." }, texts);
                Assert.All(Ui.Get<PanelEx>(form, "panel").Controls.Cast<Control>().Where(c => c.GetType().Name == "Layer"), c => Assert.False(c.Visible));
            }
        }

        [Fact]
        public void LogoClickTintsTheWindowWithItsColour()
        {
            using (var form = new Form1())
            {
                form.Show();
                // Pumping the message queue twenty times lets the shown form's pending work run
                // before sizes and colours are read.
                for (int i = 0; i < 20; i++) Application.DoEvents();
                var pbLog = Ui.Get<PictureBox>(form, "pbLog");
                var panel = Ui.Get<PanelEx>(form, "panel");
                // The top-left pixel of pbLog's image is taken as the logo colour.
                Color logo = ((Bitmap)pbLog.Image).GetPixel(0, 0);
                Cursor.Position = pbLog.PointToScreen(new Point(pbLog.Width / 2, pbLog.Height / 2));

                Assert.Empty(Ui.Call(form, "pbLog_Click"));

                Color c = panel.CanvasColor;
                // The expected colour is the integer average of CanvasColor and the logo pixel,
                // per channel; for example, canvas R 200 and logo R 51 give (200 + 51) / 2 = 125.
                Assert.Equal(Color.FromArgb((c.R + logo.R) / 2, (c.G + logo.G) / 2, (c.B + logo.B) / 2), panel.BackColor);
            }
        }

        [Fact]
        public void GlowTextHasForeAndBackColours()
        {
            var fle = new FontLightEffect { ColorFore = Color.Black, ColorBack = Color.Red, BlurConsideration = 4 };
            using (var image = (Bitmap)fle.GetText("Copyright"))
            {
                // Pixels are read row by row: index i maps to x = i % Width and y = i / Width, so
                // with Width 10, i = 12 is pixel (2, 1).
                var pixels = Enumerable.Range(0, image.Width * image.Height).Select(i => image.GetPixel(i % image.Width, i / image.Width)).ToList();
                // One check looks for an opaque dark pixel from the black ColorFore, the other for
                // a partly visible pure red pixel from ColorBack, so both colours must reach the
                // image.
                Assert.Contains(pixels, p => p.A == 255 && p.R < 64 && p.G < 64);
                Assert.Contains(pixels, p => p.A > 0 && p.R == 255 && p.G == 0);
            }
        }
    }
}
