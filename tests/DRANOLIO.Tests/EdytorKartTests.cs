using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DRANOLIO.Tests
{
    /// <summary>
    /// The RFID card editor against the SRF32 stand-in (stubs/SRF32): the card lies on the reader
    /// while the file named by SRF32_CARD exists, one line "KIND CODE [LOCK PASSWORD]".
    /// </summary>
    public class EdytorKartTests
    {
        private static readonly string[] Views =
        {
            "textBox_Card_Number_10H", "textBox_Card_Number_8H10D", "textBox_Card_Number_6H10D",
            "textBox_Card_Number_2H", "textBox_Card_Number_4H"
        };

        /// <summary>The five views in order 10H, 8H10D, 6H10D, 2H, 4H.</summary>
        private static string[] Texts(EdytorKart f)
        {
            return Views.Select(v => Ui.Get<TextBox>(f, v).Text).ToArray();
        }

        /// <summary>Puts text into one view and raises its KeyUp handler, as typing does.</summary>
        private static void Type(EdytorKart f, string view, string text, string handler = null)
        {
            Ui.Get<TextBox>(f, view).Text = text;
            Ui.Call(f, (handler ?? view) + "_KeyUp", null, null);
        }

        /// <summary>
        /// Types into the 10H box key by key as a user does: each key replaces the selection (or goes
        /// in at the caret), and the KeyUp handler runs on each key release.
        /// </summary>
        private static void TypeKeys(EdytorKart f, string keys)
        {
            var box = Ui.Get<TextBox>(f, "textBox_Card_Number_10H");
            foreach (char c in keys)
            {
                box.SelectedText = c.ToString();
                Ui.Call(f, "textBox_Card_Number_10H_KeyUp", null, null);
            }
        }

        private static bool AllRed(EdytorKart f)
        {
            return Views.All(v => Ui.Get<TextBox>(f, v).ForeColor == Color.Red);
        }

        /// <summary>
        /// The test runner shadow-copies DRANOLIO.exe to a folder of its own, and Mono looks for
        /// SRF32.dll (libSRF32.so) only beside the assembly that imports it; so the stand-in the
        /// build put in the test output folder is copied beside the shadow copy.
        /// </summary>
        private static bool Enabled(EdytorKart f, string control)
        {
            return Ui.Get<Control>(f, control).Enabled;
        }

        [Fact]
        public void ListsCardsThenConnectsReadsWritesLocksAndDisconnects()
        {
            string card = Path.Combine(Path.GetTempPath(), "srf32-card-" + Guid.NewGuid().ToString("N"));
            string before = Environment.GetEnvironmentVariable("SRF32_CARD");
            Environment.SetEnvironmentVariable("SRF32_CARD", card);
            try
            {
                File.WriteAllText(card, "T5557 0012345678\n");
                Ui.Sta(() =>
                {
                    using (var f = new EdytorKart("0012345678\r\n\r\n0012345678\r\n00ABCDEF01"))
                    {
                        f.Show();
                        var list = Ui.Get<ListBox>(f, "listBoxRFID");
                        Assert.Equal(new object[] { "0012345678", "00ABCDEF01" }, list.Items.Cast<object>().ToArray());
                        Assert.Equal("2 kart", Ui.Get<Label>(f, "label2").Text);

                        // Choosing a card fills all five views (byte 1 = 0xAB takes the wrapping path).
                        list.SelectedIndex = 1;
                        Assert.Equal(new[] { "00 AB CD EF 01", "2882400001", "0013496065", "205", "61185" }, Texts(f));

                        Assert.False(Enabled(f, "button_CardRead"));
                        Ui.Click(f, "button_Reader_Init");
                        Assert.Equal("Czytnik podłączony.", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        Assert.False(Enabled(f, "button_Reader_Init"));
                        foreach (string c in new[] { "button_Reader_Exit", "button_CardRead", "button_CardWrite", "checkBox_LockCard", "groupBoxFORMAT_RFID" })
                            Assert.True(Enabled(f, c), c);

                        // Read the card lying on the reader.
                        Ui.Click(f, "button_CardRead");
                        Assert.Equal("Odczytano !!!", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        Assert.Equal(new[] { "00 12 34 56 78", "0305419896", "0003430008", "052", "22136" }, Texts(f));

                        // Ctrl+A in the 10H box (the handler runs as Ctrl and A are released), a new
                        // code typed over it; the write puts it on the card and it reads back.
                        var box = Ui.Get<TextBox>(f, "textBox_Card_Number_10H");
                        box.SelectAll();
                        Ui.Call(f, "textBox_Card_Number_10H_KeyUp", null, null);
                        Ui.Call(f, "textBox_Card_Number_10H_KeyUp", null, null);
                        TypeKeys(f, "1122334455");
                        Assert.Equal(new[] { "11 22 33 44 55", "0573785173", "0003359829", "051", "17493" }, Texts(f));
                        Ui.Click(f, "button_CardWrite");
                        Assert.Equal("Zapisano !!!", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        Assert.Equal("T5557 1122334455", File.ReadAllText(card).Trim());
                        Type(f, "textBox_Card_Number_10H", "");
                        Ui.Click(f, "button_CardRead");
                        Assert.Equal(new[] { "11 22 33 44 55", "0573785173", "0003359829", "051", "17493" }, Texts(f));

                        // An EM4305 card is told apart by s_em4305_readWord and gets its own write.
                        File.WriteAllText(card, "EM4305 0000000001\n");
                        Type(f, "textBox_Card_Number_10H", "00ABCDEF01");
                        Ui.Click(f, "button_CardWrite");
                        Assert.Equal("Zapisano !!!", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        Assert.Equal("EM4305 00ABCDEF01", File.ReadAllText(card).Trim());

                        // A code shorter than ten digits is refused with three beeps; the card keeps its code.
                        Type(f, "textBox_Card_Number_10H", "123456789");
                        Ui.Click(f, "button_CardWrite");
                        var errors = Ui.Get<ErrorProvider>(f, "errorProvider1");
                        Assert.Equal("Zły kod karty", errors.GetError(Ui.Get<TextBox>(f, "textBox_Card_Number_10H")));
                        Assert.Equal("EM4305 00ABCDEF01", File.ReadAllText(card).Trim());
                        Assert.Equal(2, Ui.Get<int>(f, "delay"));
                        var timer = Ui.Get<System.Windows.Forms.Timer>(f, "timer_delay");
                        for (int i = 0; i < 200 && (Ui.Get<int>(f, "delay") > 0 || timer.Enabled); i++)
                        {
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                        Assert.Equal(0, Ui.Get<int>(f, "delay"));
                        Assert.False(timer.Enabled);

                        // Locking passes this installation's password, drawn by the first locking
                        // write and kept encrypted in Config.ini; it opens the card for the next write,
                        // another installation's does not.
                        string folder = Ui.NewProgramFolder();
                        File.WriteAllText(card, "T5557 0012345678\n");
                        Ui.Get<CheckBox>(f, "checkBox_LockCard").Checked = true;
                        Type(f, "textBox_Card_Number_10H", "5544332211");
                        Ui.Click(f, "button_CardWrite");
                        Assert.Equal("Zapisano !!!", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        string password = ADMIN.Config.ReadEncryptedValue("RFID", "LockPassword");
                        Assert.Matches("^[0-9A-F]{8}$", password);
                        Assert.NotEqual("01020304", password);
                        Assert.DoesNotContain(password, File.ReadAllText(Path.Combine(folder, "Config.ini")));
                        Assert.Equal("T5557 5544332211 LOCK " + password, File.ReadAllText(card).Trim());
                        Type(f, "textBox_Card_Number_10H", "1122334455");
                        Ui.Click(f, "button_CardWrite");
                        Assert.Equal("T5557 1122334455 LOCK " + password, File.ReadAllText(card).Trim());
                        Ui.NewProgramFolder();
                        Type(f, "textBox_Card_Number_10H", "5544332211");
                        Ui.Click(f, "button_CardWrite");
                        Assert.Equal("Błąd zapisu ...", Ui.Get<Label>(f, "label_Reader_Status").Text);
                        Assert.Equal("T5557 1122334455 LOCK " + password, File.ReadAllText(card).Trim());

                        Ui.Click(f, "button_Reader_Exit");
                        Assert.Equal(new[] { "", "", "", "", "" }, Texts(f));
                        Assert.True(Enabled(f, "button_Reader_Init"));
                        foreach (string c in new[] { "button_Reader_Exit", "button_CardRead", "button_CardWrite", "checkBox_LockCard", "groupBoxFORMAT_RFID" })
                            Assert.False(Enabled(f, c), c);
                        Assert.Equal(0, Ui.Get<int>(f, "h_Reader"));
                    }

                    // An editor closed with OK while connected releases the reader for the next one.
                    for (int i = 0; i < 2; i++)
                        using (var g = new EdytorKart(""))
                        {
                            g.Show();
                            Ui.Click(g, "button_Reader_Init");
                            Assert.Equal("Czytnik podłączony.", Ui.Get<Label>(g, "label_Reader_Status").Text);
                            Ui.Click(g, "myButtonOK");
                        }
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("SRF32_CARD", before);
                File.Delete(card);
            }
        }

        [Fact]
        public void DecimalViewsClampToTheLargestCodeTheyHold()
        {
            Ui.Sta(() =>
            {
                using (var f = new EdytorKart(""))
                {
                    Ui.Get<TextBox>(f, "textBox_Card_Number_4H").Text = "0";
                    Type(f, "textBox_Card_Number_2H", "256");
                    Assert.Equal(new[] { "00 00 FF 00 00", "0016711680", "0016711680", "255", "0" }, Texts(f));

                    Ui.Get<TextBox>(f, "textBox_Card_Number_2H").Text = "0";
                    Type(f, "textBox_Card_Number_4H", "65536", "textBox_Card_Number_2H");
                    Assert.Equal(new[] { "00 00 00 FF FF", "0000065535", "0000065535", "0", "65535" }, Texts(f));

                    Type(f, "textBox_Card_Number_6H10D", "16777216");
                    Assert.Equal(new[] { "00 00 FF FF FF", "0016777215", "0016777215", "255", "65535" }, Texts(f));

                    Type(f, "textBox_Card_Number_8H10D", "4294967296");
                    Assert.Equal(new[] { "00 FF FF FF FF", "4294967295", "0016777215", "255", "65535" }, Texts(f));
                }
            });
        }

        [Fact]
        public void HexViewPairsDigitsFromTheRightAndKeepsTenDigits()
        {
            Ui.Sta(() =>
            {
                using (var f = new EdytorKart(""))
                {
                    // Odd count: bytes 00 00 01 A2 B3, while the display groups from the left.
                    Type(f, "textBox_Card_Number_10H", "1A2B3");
                    Assert.Equal(new[] { "1A 2B 3", "0000107187", "0000107187", "001", "41651" }, Texts(f));

                    // An eleventh digit is dropped.
                    Type(f, "textBox_Card_Number_10H", "123456789AB");
                    Assert.Equal(new[] { "12 34 56 78 9A", "0878082202", "0005666970", "086", "30874" }, Texts(f));

                    // Typed key by key: each key lands behind the spaces the grouping added.
                    Ui.Get<TextBox>(f, "textBox_Card_Number_10H").Text = "";
                    TypeKeys(f, "1122334455");
                    Assert.Equal("11 22 33 44 55", Texts(f)[0]);
                }
            });
        }

        [Fact]
        public void InvalidTextInAnyViewTurnsAllViewsRed()
        {
            Ui.Sta(() =>
            {
                using (var f = new EdytorKart(""))
                {
                    var cases = new[]
                    {
                        new[] { "textBox_Card_Number_10H", "12G4", null },
                        new[] { "textBox_Card_Number_8H10D", "12X", null },
                        new[] { "textBox_Card_Number_6H10D", "-1", null },
                        new[] { "textBox_Card_Number_2H", "", null },
                        new[] { "textBox_Card_Number_4H", "7A", "textBox_Card_Number_2H" },
                    };
                    foreach (var c in cases)
                    {
                        Type(f, "textBox_Card_Number_8H10D", "1");
                        Assert.False(AllRed(f));
                        Type(f, c[0], c[1], c[2]);
                        Assert.True(AllRed(f), c[0] + " \"" + c[1] + "\"");
                    }
                }
            });
        }
    }
}
