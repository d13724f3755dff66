/*
 * Shows a list of card codes and lets the user view, type, read and write one 5-byte RFID code
 * through a reader driven by SRF32.dll. The same code appears in five text boxes: ten hex digits,
 * the low four and low three bytes as ten-digit decimals, and byte 2 plus bytes 3–4 as decimals. A
 * KeyUp in any box rebuilds the byte array from that box and rewrites the others. The read, write
 * and disconnect buttons are enabled only after Połącz gets a positive handle from s_init, which
 * h_Reader then holds for every later call until Rozłącz or closing the form releases it. Reads
 * and writes check the card with up to three reads, and failures start a short beep sequence run
 * by timer_delay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using ADMIN;
using DRANOLIO.Properties;

namespace DRANOLIO
{
	public class EdytorKart : Form
	{
		[DllImport("USER32.DLL")]
		public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

		/// <summary>
		/// SRF32 calls take the handle from s_init as their first argument. This code treats a
		/// return of 5 from s_emid_read as a successful read and a return of 4 from
		/// s_em4305_readWord as an EM4305 chip, and it ignores the results of the write and bell
		/// calls.
		/// </summary>
		[DllImport("SRF32.dll")]
		private static extern ushort s_bell(int m_hUSB, ushort bell_time);

		[DllImport("SRF32.dll")]
		private static extern ushort s_em4305_readWord(int m_hUSB, ushort rf_freq, ushort block, byte[] card_data);

		[DllImport("SRF32.dll")]
		private static extern ushort s_emid_read(int m_hUSB, byte[] emid_number);

		[DllImport("SRF32.dll")]
		private static extern ushort s_emid_Write8800(int m_hUSB, byte[] emid_number);

		[DllImport("SRF32.dll")]
		private static extern ushort s_emid_WriteEM4305(int m_hUSB, byte[] emid_number, ushort type, byte[] card_password);

		[DllImport("SRF32.dll")]
		private static extern ushort s_emid_WriteT5557(int m_hUSB, byte[] emid_number, ushort type, byte[] card_password);

		[DllImport("SRF32.dll")]
		private static extern ushort s_exit(int m_hUSB);

		[DllImport("SRF32.dll")]
		private static extern int s_init(ushort PortNum, int combaud, ushort DTR_State, ushort RTS_State);

		/// <summary>
		/// Reader handle from s_init. It is positive while connected and is set back to 0 by
		/// Rozłącz and by closing the form.
		/// </summary>
		private int h_Reader;

		/// <summary>
		/// Number of beeps still to play in timer_delay_Tick; the failure paths set it to 2.
		/// </summary>
		private int delay;

		private byte[] cardHex;

		private bool isOK;

		private IContainer components;

		private ListBox listBoxRFID;

		private Label label1;

		private Button myButtonOK;

		private System.Windows.Forms.Timer timer_delay;

		private ErrorProvider errorProvider1;

		private GroupBox groupBoxRFID;

		private Label labelInfo10H;

		private GroupBox groupBoxFORMAT_RFID;

		private Label label2H4;

		private Label label6H;

		private Label label8H;

		private Label label10H;

		private Label label6;

		private Label labelComma;

		private TextBox textBox_Card_Number_4H;

		private TextBox textBox_Card_Number_2H;

		private TextBox textBox_Card_Number_6H10D;

		private TextBox textBox_Card_Number_8H10D;

		private TextBox textBox_Card_Number_10H;

		private CheckBox checkBox_LockCard;

		private GroupBox groupBoxRFID_STAT;

		private Label label_Reader_Status;

		private Label label_Reader;

		private Button button_Reader_Exit;

		private Button button_Reader_Init;

		private PictureBox pictureBox_ReaderStatus;

		private Button button_CardWrite;

		private Button button_CardRead;

		private Label label2;

		/// <summary>
		/// cards holds one code per line, separated by CRLF. Blank lines are dropped and repeats
		/// are skipped via jest, so "A\r\nB\r\nA" fills the list with two entries and label2 reads
		/// "2 kart". A null or empty string leaves the list empty.
		/// </summary>
		public EdytorKart(string cards)
		{
			InitializeComponent();
			cardHex = new byte[8];
			listBoxRFID.Items.Clear();
			if (!string.IsNullOrEmpty(cards))
			{
				string[] lines = cards.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string text in lines)
				{
					if (!jest(text))
					{
						listBoxRFID.Items.Add(text);
					}
				}
			}
			label2.Text = listBoxRFID.Items.Count + " kart";
		}

		/// <summary>
		/// Linear search for an exact, case-sensitive match among the items already listed; the
		/// constructor calls it before each add.
		/// </summary>
		private bool jest(string s)
		{
			if (listBoxRFID.Items.Count > 0)
			{
				foreach (object item in listBoxRFID.Items)
				{
					if ((string)item == s)
					{
						return true;
					}
				}
			}
			return false;
		}

		private void EdytorKart_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// A reader still connected when the editor closes (OK or the close box) is released here.
		/// </summary>
		private void EdytorKart_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (h_Reader > 0)
			{
				s_exit(h_Reader);
				h_Reader = 0;
			}
		}

		/// <summary>
		/// Closing raises EdytorKart_FormClosed, which releases the reader.
		/// </summary>
		private void MyButtonOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Puts the chosen entry in the hex box and reruns that box's KeyUp handler, which
		/// reformats it and fills the four decimal boxes. The handler reads neither argument, so
		/// nulls are passed.
		/// </summary>
		private void ListBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			textBox_Card_Number_10H.Text = listBoxRFID.SelectedItem.ToString();
			textBox_Card_Number_10H_KeyUp(null, null);
		}

		/// <summary>
		/// Flags a control through errorProvider1 and clears isOK; cardErr is its caller here.
		/// </summary>
		private void addError(Control c, string text)
		{
			errorProvider1.SetError(c, text);
			isOK = false;
		}

		/// <summary>
		/// Handler for the hex box. It strips spaces, keeps at most ten characters, rewrites the
		/// box grouped by ToNiceNR and derives the decimal fields. The display is filtered, but the
		/// unfiltered text is parsed, so a non-hex character reaches Convert.ToByte and throws,
		/// sending control to cardErr, which paints the fields red.
		/// </summary>
		private void textBox_Card_Number_10H_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				string text = textBox_Card_Number_10H.Text.Replace(" ", "");
				// Setting Text moves the caret, so its position and the selection the user made are
				// saved here and restored after reformatting; a caret at the end stays at the end,
				// behind the spaces added.
				int selectionStart = textBox_Card_Number_10H.SelectionStart;
				int selectionLength = textBox_Card_Number_10H.SelectionLength;
				bool atEnd = selectionStart >= textBox_Card_Number_10H.Text.Length;
				if (text.Length > 10)
				{
					text = text.Substring(0, 10);
				}
				textBox_Card_Number_10H.Text = ToNiceNR(text);
				textBox_Card_Number_10H.Select(atEnd ? textBox_Card_Number_10H.Text.Length : selectionStart, selectionLength);
				int digits = text.Length;
				byte[] code = new byte[5];
				// Digits are paired from the right into code[4] downwards; an odd leftover digit
				// forms its own byte. "1A2B3" gives 00 00 01 A2 B3, and empty text leaves all
				// zeros.
				int index = 4;
				for (int i = 0; i < digits; i++)
				{
					int length = 1;
					int start = digits - 1 - i;
					if (start != 0)
					{
						start--;
						length = 2;
						i++;
					}
					code[index] = Convert.ToByte(text.Substring(start, length), 16);
					index--;
				}
				textBox_Card_Number_10H.ForeColor = Color.BlueViolet;
				textBox_Card_Number_8H10D.ForeColor = Color.BlueViolet;
				textBox_Card_Number_6H10D.ForeColor = Color.BlueViolet;
				textBox_Card_Number_2H.ForeColor = Color.BlueViolet;
				textBox_Card_Number_4H.ForeColor = Color.BlueViolet;
				// The decimal boxes ignore code[0]. For 00 00 01 A2 B3, 8H and 6H both give
				// 0x01A2B3 = 107187, shown as 0000107187; 2H is 001 and 4H is 0xA2B3 = 41651.
				uint value = (uint)(((code[1] * 256 + code[2]) * 256 + code[3]) * 256 + code[4]);
				textBox_Card_Number_8H10D.Text = value.ToString("D10");
				textBox_Card_Number_8H10D.Update();
				value = (uint)((code[2] * 256 + code[3]) * 256 + code[4]);
				textBox_Card_Number_6H10D.Text = value.ToString("D10");
				textBox_Card_Number_6H10D.Update();
				textBox_Card_Number_2H.Text = code[2].ToString("D3");
				textBox_Card_Number_2H.Update();
				textBox_Card_Number_4H.Text = (code[3] * 256 + code[4]).ToString("D5");
				textBox_Card_Number_4H.Update();
			}
			catch (Exception)
			{
				cardErr();
			}
		}

		/// <summary>
		/// Sets one colour on all five code boxes: blue-violet while editing, forest green after a
		/// good read or write, and red on error or while a write runs.
		/// </summary>
		private void cardsColor(Color col)
		{
			textBox_Card_Number_10H.ForeColor = col;
			textBox_Card_Number_8H10D.ForeColor = col;
			textBox_Card_Number_6H10D.ForeColor = col;
			textBox_Card_Number_2H.ForeColor = col;
			textBox_Card_Number_4H.ForeColor = col;
		}

		/// <summary>
		/// Error state for the code fields. All five turn red and errorProvider1 is cleared.
		/// addError is then called for each box with an empty message, which ErrorProvider treats
		/// as no error, so no icon appears and isOK ends false.
		/// </summary>
		private void cardErr()
		{
			cardsColor(Color.Red);
			errorProvider1.Clear();
			string text = "";
			addError(textBox_Card_Number_10H, text);
			addError(textBox_Card_Number_8H10D, text);
			addError(textBox_Card_Number_6H10D, text);
			addError(textBox_Card_Number_2H, text);
			addError(textBox_Card_Number_4H, text);
		}

		/// <summary>
		/// Shared KeyUp handler for the 2H and 4H boxes. Both boxes must parse as unsigned
		/// decimals, or the exception leads to cardErr. Values are clamped to 255 and 65535 and
		/// written back without padding. Bytes 0 and 1 become zero, so 2H=1 and 4H=41651 give hex
		/// 00 00 01 A2 B3 and 0000107187 in both ten-digit fields.
		/// </summary>
		private void textBox_Card_Number_2H_KeyUp(object sender, KeyEventArgs e)
		{
			cardsColor(Color.BlueViolet);
			try
			{
				string text = string.Empty;
				uint value4H = Convert.ToUInt32(textBox_Card_Number_4H.Text);
				uint value2H = Convert.ToUInt32(textBox_Card_Number_2H.Text);
				if (value2H > 255)
				{
					value2H = 255u;
				}
				if (value4H > 65535)
				{
					value4H = 65535u;
				}
				textBox_Card_Number_2H.Text = value2H.ToString();
				textBox_Card_Number_4H.Text = value4H.ToString();
				byte[] code = new byte[]
				{
					0,
					0,
					(byte)(value2H & 0xFF),
					(byte)((value4H & 0xFFFFu) / 256 & 0xFF),
					(byte)(value4H & 0xFF)
				};
				for (int i = 0; i < 5; i++)
				{
					text += code[i].ToString("X2");
				}
				textBox_Card_Number_10H.Text = ToNiceNR(text);
				textBox_Card_Number_10H.Update();
				uint value = (uint)(((code[1] * 256 + code[2]) * 256 + code[3]) * 256 + code[4]);
				textBox_Card_Number_8H10D.Text = value.ToString("D10");
				textBox_Card_Number_8H10D.Update();
				textBox_Card_Number_6H10D.Text = ((code[2] * 256 + code[3]) * 256 + code[4]).ToString("D10");
				textBox_Card_Number_6H10D.Update();
			}
			catch (Exception)
			{
				cardErr();
			}
		}

		/// <summary>
		/// Rebuilds the code from the 6H decimal. Input above 16777215 (0xFFFFFF, the largest
		/// 3-byte value) is clamped and rewritten, so 16777216 becomes 0016777215 and hex 00 00 FF
		/// FF FF. Bytes 0 and 1 are zeroed, so editing this box also clears the top byte of the 8H
		/// value.
		/// </summary>
		private void textBox_Card_Number_6H10D_KeyUp(object sender, KeyEventArgs e)
		{
			cardsColor(Color.BlueViolet);
			try
			{
				string text = string.Empty;
				ulong entered = Convert.ToUInt64(textBox_Card_Number_6H10D.Text);
				if (entered > 16777215)
				{
					entered = 16777215uL;
					textBox_Card_Number_6H10D.Text = entered.ToString("D10");
				}
				uint value = (uint)entered;
				byte[] code = new byte[]
				{
					0,
					0,
					(byte)((value & 0xFFFFFFu) / 65536u & 0xFF),
					(byte)((value & 0xFFFFu) / 256 & 0xFF),
					(byte)(value & 0xFF)
				};
				for (int i = 0; i < 5; i++)
				{
					text += code[i].ToString("X2");
				}
				textBox_Card_Number_10H.Text = ToNiceNR(text);
				textBox_Card_Number_10H.Update();
				value = (uint)(((code[1] * 256 + code[2]) * 256 + code[3]) * 256 + code[4]);
				textBox_Card_Number_8H10D.Text = value.ToString("D10");
				textBox_Card_Number_8H10D.Update();
				textBox_Card_Number_2H.Text = code[2].ToString("D3");
				textBox_Card_Number_2H.Update();
				textBox_Card_Number_4H.Text = (code[3] * 256 + code[4]).ToString("D5");
				textBox_Card_Number_4H.Update();
			}
			catch (Exception)
			{
				cardErr();
			}
		}

		/// <summary>
		/// Rebuilds the code from the 8H decimal, keeping code[0] at zero. The box takes ten
		/// digits, so 9999999999 exceeds uint.MaxValue and is clamped to 4294967295, giving hex 00
		/// FF FF FF FF, 6H 0016777215, 2H 255 and 4H 65535.
		/// </summary>
		private void textBox_Card_Number_8H10D_KeyUp(object sender, KeyEventArgs e)
		{
			cardsColor(Color.BlueViolet);
			try
			{
				string text = string.Empty;
				ulong entered = Convert.ToUInt64(textBox_Card_Number_8H10D.Text);
				if (entered > uint.MaxValue)
				{
					entered = uint.MaxValue;
					textBox_Card_Number_8H10D.Text = entered.ToString("D10");
				}
				uint value = (uint)entered;
				byte[] code = new byte[]
				{
					0,
					(byte)(value / 16777216u & 0xFF),
					(byte)((value & 0xFFFFFFu) / 65536u & 0xFF),
					(byte)((value & 0xFFFFu) / 256 & 0xFF),
					(byte)(value & 0xFF)
				};
				for (int i = 0; i < 5; i++)
				{
					text += code[i].ToString("X2");
				}
				textBox_Card_Number_10H.Text = ToNiceNR(text);
				textBox_Card_Number_10H.Update();
				value = (uint)((code[2] * 256 + code[3]) * 256 + code[4]);
				textBox_Card_Number_6H10D.Text = value.ToString("D10");
				textBox_Card_Number_6H10D.Update();
				textBox_Card_Number_2H.Text = code[2].ToString("D3");
				textBox_Card_Number_2H.Update();
				textBox_Card_Number_4H.Text = (code[3] * 256 + code[4]).ToString("D5");
				textBox_Card_Number_4H.Update();
			}
			catch (Exception)
			{
				cardErr();
			}
		}

		/// <summary>
		/// Plays the beeps counted by delay, one per 50 ms tick. While delay is positive the timer
		/// stops, beeps and restarts; otherwise it stays stopped. With delay = 2 after the caller's
		/// own beep, the user hears three beeps in all.
		/// </summary>
		private void timer_delay_Tick(object sender, EventArgs e)
		{
			try
			{
				timer_delay.Stop();
				if (delay > 0)
				{
					delay--;
					s_bell(h_Reader, 5);
					timer_delay.Start();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes the hex box's code to the card in the reader and confirms it by reading the card
		/// back.
		/// </summary>
		private void button_CardWrite_Click(object sender, EventArgs e)
		{
			try
			{
				string text = textBox_Card_Number_10H.Text.Replace(" ", "");
				int digits = text.Length;
				// Exactly ten characters are required once spaces are removed; anything shorter or
				// longer is rejected here before any write.
				if (digits != 10)
				{
					pictureBox_ReaderStatus.Image = Resources.image_green;
					label_Reader_Status.Text = "Błąd zapisu - zły kod karty";
					label_Reader_Status.ForeColor = Color.Red;
					label_Reader_Status.Update();
					s_bell(h_Reader, 5);
					delay = 2;
					timer_delay.Enabled = true;
					timer_delay.Start();
					errorProvider1.Clear();
					errorProvider1.SetError(textBox_Card_Number_10H, "Zły kod karty");
					return;
				}
				// Same right-to-left pairing as the hex KeyUp handler; with ten digits every byte
				// gets two. A non-hex character throws here and ends in cardErr.
				byte[] code = new byte[5];
				int index = 4;
				for (int i = 0; i < digits; i++)
				{
					int length = 1;
					int start = digits - 1 - i;
					if (start != 0)
					{
						start--;
						length = 2;
						i++;
					}
					code[index] = Convert.ToByte(text.Substring(start, length), 16);
					index--;
				}
				// The fields turn red while the write runs and turn green only once a read-back
				// matches.
				cardsColor(Color.Red);
				textBox_Card_Number_10H.Update();
				textBox_Card_Number_8H10D.Update();
				textBox_Card_Number_6H10D.Update();
				textBox_Card_Number_2H.Update();
				textBox_Card_Number_4H.Update();
				label_Reader_Status.Text = "";
				label_Reader_Status.Update();
				pictureBox_ReaderStatus.Image = Resources.image_blue;
				pictureBox_ReaderStatus.Update();
				byte[] card_password = new byte[16];
				ushort type = 0;
				// Locking passes type 1 and sets the first four bytes of the password buffer to this
				// installation's lock password (8 hex digits, kept encrypted in Config.ini and drawn
				// at random by the first locking write); otherwise type stays 0 and the buffer is
				// left as allocated.
				if (checkBox_LockCard.Checked)
				{
					type = 1;
					string haslo = Config.ReadEncryptedValue("RFID", "LockPassword");
					// Any stored value not exactly 8 characters long is replaced and saved before
					// use, so later locking writes reuse the same four bytes.
					if (haslo.Length != 8)
					{
						byte[] los = new byte[4];
						using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
							rng.GetBytes(los);
						haslo = BitConverter.ToString(los).Replace("-", "");
						Config.WriteEncryptedValue("RFID", "LockPassword", haslo);
						Config.WriteConfig();
					}
					// Each pair of hex digits becomes one byte, so "0A1B2C3D" gives 0A 1B 2C 3D in
					// card_password[0..3]; bytes 4 to 15 stay zero.
					for (int k = 0; k < 4; k++)
						card_password[k] = Convert.ToByte(haslo.Substring(2 * k, 2), 16);
				}
				// If reading word 1 with s_em4305_readWord returns 4, the chip is treated as
				// EM4305 and written with its own call; any other result falls back to the T5557
				// writer.
				byte[] card_data = new byte[128];
				if (s_em4305_readWord(h_Reader, 0, 1, card_data) != 4)
				{
					s_emid_WriteT5557(h_Reader, code, type, card_password);
				}
				else
				{
					label_Reader_Status.Text = "Bieżące karty dla standardu EM4305 ";
					label_Reader_Status.ForeColor = Color.ForestGreen;
					label_Reader_Status.Update();
					s_emid_WriteEM4305(h_Reader, code, type, card_password);
				}
				// The write's result is not checked; up to three reads decide the outcome. Success
				// needs a return of 5 and all five bytes equal to code. The third miss reports a
				// write error and starts the beep sequence.
				for (int j = 0; j < 3; j++)
				{
					byte[] emid_number = new byte[128];
					if (s_emid_read(h_Reader, emid_number) == 5 && emid_number[0] == code[0] && emid_number[1] == code[1] && emid_number[2] == code[2] && emid_number[3] == code[3] && emid_number[4] == code[4])
					{
						cardsColor(Color.ForestGreen);
						label_Reader_Status.Text = "Zapisano !!!";
						label_Reader_Status.ForeColor = Color.ForestGreen;
						label_Reader_Status.Update();
						s_bell(h_Reader, 50);
						pictureBox_ReaderStatus.Image = Resources.image_green;
						break;
					}
					if (j == 2)
					{
						pictureBox_ReaderStatus.Image = Resources.image_green;
						label_Reader_Status.Text = "Błąd zapisu ...";
						label_Reader_Status.ForeColor = Color.Red;
						label_Reader_Status.Update();
						s_bell(h_Reader, 5);
						delay = 2;
						timer_delay.Enabled = true;
						timer_delay.Start();
					}
				}
			}
			catch (Exception)
			{
				cardErr();
			}
		}

		/// <summary>
		/// Releases the reader and returns the form to its initial state: red lamp, only Połącz
		/// enabled, code boxes emptied and the format group disabled.
		/// </summary>
		private void button_Reader_Exit_Click(object sender, EventArgs e)
		{
			try
			{
				s_exit(h_Reader);
				h_Reader = 0;
				pictureBox_ReaderStatus.Image = Resources.image_red;
				label_Reader_Status.Text = "Czytnik niepodłączony ......";
				label_Reader_Status.ForeColor = Color.Red;
				button_Reader_Init.Enabled = true;
				button_Reader_Exit.Enabled = false;
				button_CardRead.Enabled = false;
				button_CardWrite.Enabled = false;
				checkBox_LockCard.Enabled = false;
				textBox_Card_Number_10H.Text = "";
				textBox_Card_Number_10H.Update();
				textBox_Card_Number_8H10D.Text = "";
				textBox_Card_Number_8H10D.Update();
				textBox_Card_Number_6H10D.Text = "";
				textBox_Card_Number_6H10D.Update();
				textBox_Card_Number_2H.Text = "";
				textBox_Card_Number_2H.Update();
				textBox_Card_Number_4H.Text = "";
				textBox_Card_Number_4H.Update();
				groupBoxFORMAT_RFID.Enabled = false;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Port, baud and line settings are all passed as 0. A non-positive handle means no reader
		/// and leaves the form unchanged. A positive one beeps and enables the read, write, lock
		/// and format controls.
		/// </summary>
		private void button_Reader_Init_Click(object sender, EventArgs e)
		{
			try
			{
				h_Reader = s_init(0, 0, 0, 0);
				if (h_Reader > 0)
				{
					label_Reader_Status.Text = "Czytnik podłączony.";
					label_Reader_Status.ForeColor = Color.ForestGreen;
					label_Reader_Status.Update();
					pictureBox_ReaderStatus.Image = Resources.image_blue;
					pictureBox_ReaderStatus.Update();
					s_bell(h_Reader, 50);
					pictureBox_ReaderStatus.Image = Resources.image_green;
					button_Reader_Init.Enabled = false;
					button_Reader_Exit.Enabled = true;
					button_CardRead.Enabled = true;
					button_CardWrite.Enabled = true;
					checkBox_LockCard.Enabled = true;
					groupBoxFORMAT_RFID.Enabled = true;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Makes up to three read attempts. The first that returns 5 fills all five boxes from
		/// emid_number[0..4] with the same derivations as the hex handler, beeps and stops. The
		/// code read is only displayed, not added to the list.
		/// </summary>
		private void button_CardRead_Click(object sender, EventArgs e)
		{
			try
			{
				label_Reader_Status.Text = "";
				label_Reader_Status.Update();
				pictureBox_ReaderStatus.Image = Resources.image_blue;
				pictureBox_ReaderStatus.Update();
				for (int i = 0; i < 3; i++)
				{
					byte[] emid_number = new byte[128];
					if (s_emid_read(h_Reader, emid_number) == 5)
					{
						textBox_Card_Number_10H.ForeColor = Color.ForestGreen;
						textBox_Card_Number_8H10D.ForeColor = Color.ForestGreen;
						textBox_Card_Number_6H10D.ForeColor = Color.ForestGreen;
						textBox_Card_Number_2H.ForeColor = Color.ForestGreen;
						textBox_Card_Number_4H.ForeColor = Color.ForestGreen;
						string text = string.Empty;
						for (int j = 0; j < 5; j++)
						{
							text += emid_number[j].ToString("X2");
						}
						textBox_Card_Number_10H.Text = ToNiceNR(text);
						textBox_Card_Number_10H.Update();
						uint value = (uint)(((emid_number[1] * 256 + emid_number[2]) * 256 + emid_number[3]) * 256 + emid_number[4]);
						textBox_Card_Number_8H10D.Text = value.ToString("D10");
						textBox_Card_Number_8H10D.Update();
						value = (uint)((emid_number[2] * 256 + emid_number[3]) * 256 + emid_number[4]);
						textBox_Card_Number_6H10D.Text = value.ToString("D10");
						textBox_Card_Number_6H10D.Update();
						textBox_Card_Number_2H.Text = emid_number[2].ToString("D3");
						textBox_Card_Number_2H.Update();
						textBox_Card_Number_4H.Text = (emid_number[3] * 256 + emid_number[4]).ToString("D5");
						textBox_Card_Number_4H.Update();
						label_Reader_Status.Text = "Odczytano !!!";
						label_Reader_Status.ForeColor = Color.ForestGreen;
						label_Reader_Status.Update();
						s_bell(h_Reader, 50);
						pictureBox_ReaderStatus.Image = Resources.image_green;
						break;
					}
					// After the third failure the boxes turn red and the failure beep sequence
					// starts.
					if (i == 2)
					{
						textBox_Card_Number_10H.ForeColor = Color.Red;
						textBox_Card_Number_8H10D.ForeColor = Color.Red;
						textBox_Card_Number_6H10D.ForeColor = Color.Red;
						textBox_Card_Number_2H.ForeColor = Color.Red;
						textBox_Card_Number_4H.ForeColor = Color.Red;
						pictureBox_ReaderStatus.Image = Resources.image_green;
						label_Reader_Status.Text = "Read failed";
						label_Reader_Status.ForeColor = Color.Red;
						label_Reader_Status.Update();
						s_bell(h_Reader, 5);
						delay = 2;
						timer_delay.Enabled = true;
						timer_delay.Start();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Formats up to ten hex digits as space-separated pairs. Spaces are stripped, characters
		/// other than 0-9 and A-F are dropped, and anything past the tenth is ignored. "1A2B3C4D5E"
		/// gives "1A 2B 3C 4D 5E", "1A2" gives "1A 2", and "1A" loses its trailing space. Null or
		/// empty input comes back as is; input with no allowed character returns an empty string.
		/// </summary>
		private string ToNiceNR(string str)
		{
			if (!string.IsNullOrEmpty(str))
			{
				str = allowCharsOnly(str.Replace(" ", ""));
				if (!string.IsNullOrEmpty(str))
				{
					string text = str[0].ToString();
					if (str.Length > 1)
					{
						text = text + str[1] + " ";
					}
					if (str.Length > 2)
					{
						text += str[2];
					}
					if (str.Length > 3)
					{
						text = text + str[3] + " ";
					}
					if (str.Length > 4)
					{
						text += str[4];
					}
					if (str.Length > 5)
					{
						text = text + str[5] + " ";
					}
					if (str.Length > 6)
					{
						text += str[6];
					}
					if (str.Length > 7)
					{
						text = text + str[7] + " ";
					}
					if (str.Length > 8)
					{
						text += str[8];
					}
					if (str.Length > 9)
					{
						text += str[9];
					}
					// A string that ends after a complete pair of eight or fewer digits leaves one
					// trailing space, removed here.
					if (text[text.Length - 1] == ' ')
					{
						text = text.Remove(text.Length - 1);
					}
					return text;
				}
			}
			return str;
		}

		private string allowCharsOnly(string v)
		{
			string text = "";
			foreach (char c in v)
			{
				if (isCharAllowed(c))
				{
					text += c;
				}
			}
			return text;
		}

		/// <summary>
		/// Only uppercase hex digits pass, so lowercase letters are dropped; the code boxes
		/// upper-case typed text.
		/// </summary>
		private bool isCharAllowed(char c)
		{
			switch (c)
			{
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
				case 'A':
				case 'B':
				case 'C':
				case 'D':
				case 'E':
				case 'F':
					return true;
				default:
					return false;
			}
		}

		private bool isChar10Allowed(char c)
		{
			switch (c)
			{
				case '0':
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					return true;
				default:
					return false;
			}
		}

		private void TextBox_Card_Number_8H10D_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void TextBox_Card_Number_10H_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Disposing components also disposes timer_delay and errorProvider1, which were created
		/// inside it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Besides placement it wires the events: the 2H and 4H boxes share one
		/// KeyUp handler, the four decimal boxes share the empty 8H KeyPress handler, timer_delay
		/// ticks every 50 ms, and the read, write, lock and disconnect controls start disabled.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			listBoxRFID = new System.Windows.Forms.ListBox();
			label1 = new System.Windows.Forms.Label();
			myButtonOK = new System.Windows.Forms.Button();
			timer_delay = new System.Windows.Forms.Timer(components);
			errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
			groupBoxRFID = new System.Windows.Forms.GroupBox();
			labelInfo10H = new System.Windows.Forms.Label();
			groupBoxFORMAT_RFID = new System.Windows.Forms.GroupBox();
			label2H4 = new System.Windows.Forms.Label();
			label6H = new System.Windows.Forms.Label();
			label8H = new System.Windows.Forms.Label();
			label10H = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			labelComma = new System.Windows.Forms.Label();
			textBox_Card_Number_4H = new System.Windows.Forms.TextBox();
			textBox_Card_Number_2H = new System.Windows.Forms.TextBox();
			textBox_Card_Number_6H10D = new System.Windows.Forms.TextBox();
			textBox_Card_Number_8H10D = new System.Windows.Forms.TextBox();
			textBox_Card_Number_10H = new System.Windows.Forms.TextBox();
			checkBox_LockCard = new System.Windows.Forms.CheckBox();
			groupBoxRFID_STAT = new System.Windows.Forms.GroupBox();
			label_Reader_Status = new System.Windows.Forms.Label();
			label_Reader = new System.Windows.Forms.Label();
			button_Reader_Exit = new System.Windows.Forms.Button();
			button_Reader_Init = new System.Windows.Forms.Button();
			pictureBox_ReaderStatus = new System.Windows.Forms.PictureBox();
			button_CardWrite = new System.Windows.Forms.Button();
			button_CardRead = new System.Windows.Forms.Button();
			label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)errorProvider1).BeginInit();
			groupBoxRFID.SuspendLayout();
			groupBoxFORMAT_RFID.SuspendLayout();
			groupBoxRFID_STAT.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox_ReaderStatus).BeginInit();
			SuspendLayout();
			listBoxRFID.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
			listBoxRFID.FormattingEnabled = true;
			listBoxRFID.ItemHeight = 18;
			listBoxRFID.Location = new System.Drawing.Point(22, 37);
			listBoxRFID.Name = "listBoxRFID";
			listBoxRFID.Size = new System.Drawing.Size(205, 436);
			listBoxRFID.TabIndex = 0;
			listBoxRFID.SelectedIndexChanged += new System.EventHandler(ListBox1_SelectedIndexChanged);
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(19, 21);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(100, 13);
			label1.TabIndex = 1;
			label1.Text = "Wybierz kartę z listy";
			myButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			myButtonOK.BackColor = System.Drawing.Color.Transparent;
			myButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Bold);
			myButtonOK.Image = Properties.Resources.Very_Small_Symbol_Check;
			myButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			myButtonOK.Location = new System.Drawing.Point(644, 422);
			myButtonOK.Margin = new System.Windows.Forms.Padding(1);
			myButtonOK.Name = "myButtonOK";
			myButtonOK.Padding = new System.Windows.Forms.Padding(4, 2, 2, 2);
			myButtonOK.Size = new System.Drawing.Size(120, 50);
			myButtonOK.TabIndex = 8;
			myButtonOK.Text = "OK";
			myButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			myButtonOK.UseVisualStyleBackColor = false;
			myButtonOK.Click += new System.EventHandler(MyButtonOK_Click);
			timer_delay.Interval = 50;
			timer_delay.Tick += new System.EventHandler(timer_delay_Tick);
			errorProvider1.ContainerControl = this;
			groupBoxRFID.Controls.Add(labelInfo10H);
			groupBoxRFID.Controls.Add(groupBoxFORMAT_RFID);
			groupBoxRFID.Controls.Add(checkBox_LockCard);
			groupBoxRFID.Controls.Add(groupBoxRFID_STAT);
			groupBoxRFID.Controls.Add(button_CardWrite);
			groupBoxRFID.Controls.Add(button_CardRead);
			groupBoxRFID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
			groupBoxRFID.Location = new System.Drawing.Point(243, 21);
			groupBoxRFID.Name = "groupBoxRFID";
			groupBoxRFID.Size = new System.Drawing.Size(521, 380);
			groupBoxRFID.TabIndex = 22;
			groupBoxRFID.TabStop = false;
			groupBoxRFID.Text = "Zapis odczyt karty";
			labelInfo10H.AutoSize = true;
			labelInfo10H.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			labelInfo10H.ForeColor = System.Drawing.Color.DimGray;
			labelInfo10H.Location = new System.Drawing.Point(28, 358);
			labelInfo10H.Name = "labelInfo10H";
			labelInfo10H.Size = new System.Drawing.Size(224, 13);
			labelInfo10H.TabIndex = 27;
			labelInfo10H.Text = "Karta zapisywana jest zawsze w formacie 10H";
			groupBoxFORMAT_RFID.Controls.Add(label2H4);
			groupBoxFORMAT_RFID.Controls.Add(label6H);
			groupBoxFORMAT_RFID.Controls.Add(label8H);
			groupBoxFORMAT_RFID.Controls.Add(label10H);
			groupBoxFORMAT_RFID.Controls.Add(label6);
			groupBoxFORMAT_RFID.Controls.Add(labelComma);
			groupBoxFORMAT_RFID.Controls.Add(textBox_Card_Number_4H);
			groupBoxFORMAT_RFID.Controls.Add(textBox_Card_Number_2H);
			groupBoxFORMAT_RFID.Controls.Add(textBox_Card_Number_6H10D);
			groupBoxFORMAT_RFID.Controls.Add(textBox_Card_Number_8H10D);
			groupBoxFORMAT_RFID.Controls.Add(textBox_Card_Number_10H);
			groupBoxFORMAT_RFID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			groupBoxFORMAT_RFID.Location = new System.Drawing.Point(25, 153);
			groupBoxFORMAT_RFID.Name = "groupBoxFORMAT_RFID";
			groupBoxFORMAT_RFID.Size = new System.Drawing.Size(321, 200);
			groupBoxFORMAT_RFID.TabIndex = 1;
			groupBoxFORMAT_RFID.TabStop = false;
			groupBoxFORMAT_RFID.Text = "Format danych";
			label2H4.AutoSize = true;
			label2H4.Location = new System.Drawing.Point(9, 164);
			label2H4.Name = "label2H4";
			label2H4.Size = new System.Drawing.Size(121, 13);
			label2H4.TabIndex = 30;
			label2H4.Text = "2H+4H (1+2) bajty DEC ";
			label6H.AutoSize = true;
			label6H.Location = new System.Drawing.Point(9, 126);
			label6H.Name = "label6H";
			label6H.Size = new System.Drawing.Size(121, 13);
			label6H.TabIndex = 29;
			label6H.Text = "6H (10D) -> 3 bajty DEC";
			label8H.AutoSize = true;
			label8H.Location = new System.Drawing.Point(9, 82);
			label8H.Name = "label8H";
			label8H.Size = new System.Drawing.Size(121, 13);
			label8H.TabIndex = 28;
			label8H.Text = "8H (10D) -> 4 bajty DEC";
			label10H.AutoSize = true;
			label10H.Location = new System.Drawing.Point(26, 31);
			label10H.Name = "label10H";
			label10H.Size = new System.Drawing.Size(104, 13);
			label10H.TabIndex = 27;
			label10H.Text = "10H ->5 bajtów HEX";
			label6.AutoSize = true;
			label6.ForeColor = System.Drawing.Color.DimGray;
			label6.Location = new System.Drawing.Point(142, 47);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(145, 13);
			label6.TabIndex = 26;
			label6.Text = "tu można wpisać nową kartę ";
			labelComma.AutoSize = true;
			labelComma.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			labelComma.Location = new System.Drawing.Point(205, 160);
			labelComma.Name = "labelComma";
			labelComma.Size = new System.Drawing.Size(10, 13);
			labelComma.TabIndex = 9;
			labelComma.Text = ",";
			textBox_Card_Number_4H.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBox_Card_Number_4H.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			textBox_Card_Number_4H.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold);
			textBox_Card_Number_4H.Location = new System.Drawing.Point(221, 149);
			textBox_Card_Number_4H.MaxLength = 5;
			textBox_Card_Number_4H.Name = "textBox_Card_Number_4H";
			textBox_Card_Number_4H.Size = new System.Drawing.Size(77, 26);
			textBox_Card_Number_4H.TabIndex = 8;
			textBox_Card_Number_4H.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			textBox_Card_Number_4H.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_Card_Number_8H10D_KeyPress);
			textBox_Card_Number_4H.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox_Card_Number_2H_KeyUp);
			textBox_Card_Number_2H.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBox_Card_Number_2H.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			textBox_Card_Number_2H.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold);
			textBox_Card_Number_2H.Location = new System.Drawing.Point(136, 149);
			textBox_Card_Number_2H.MaxLength = 3;
			textBox_Card_Number_2H.Name = "textBox_Card_Number_2H";
			textBox_Card_Number_2H.Size = new System.Drawing.Size(63, 26);
			textBox_Card_Number_2H.TabIndex = 7;
			textBox_Card_Number_2H.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			textBox_Card_Number_2H.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_Card_Number_8H10D_KeyPress);
			textBox_Card_Number_2H.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox_Card_Number_2H_KeyUp);
			textBox_Card_Number_6H10D.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBox_Card_Number_6H10D.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			textBox_Card_Number_6H10D.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold);
			textBox_Card_Number_6H10D.Location = new System.Drawing.Point(136, 113);
			textBox_Card_Number_6H10D.MaxLength = 10;
			textBox_Card_Number_6H10D.Name = "textBox_Card_Number_6H10D";
			textBox_Card_Number_6H10D.Size = new System.Drawing.Size(162, 26);
			textBox_Card_Number_6H10D.TabIndex = 6;
			textBox_Card_Number_6H10D.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			textBox_Card_Number_6H10D.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_Card_Number_8H10D_KeyPress);
			textBox_Card_Number_6H10D.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox_Card_Number_6H10D_KeyUp);
			textBox_Card_Number_8H10D.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBox_Card_Number_8H10D.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			textBox_Card_Number_8H10D.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold);
			textBox_Card_Number_8H10D.Location = new System.Drawing.Point(136, 69);
			textBox_Card_Number_8H10D.MaxLength = 10;
			textBox_Card_Number_8H10D.Name = "textBox_Card_Number_8H10D";
			textBox_Card_Number_8H10D.Size = new System.Drawing.Size(162, 26);
			textBox_Card_Number_8H10D.TabIndex = 5;
			textBox_Card_Number_8H10D.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			textBox_Card_Number_8H10D.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_Card_Number_8H10D_KeyPress);
			textBox_Card_Number_8H10D.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox_Card_Number_8H10D_KeyUp);
			textBox_Card_Number_10H.BackColor = System.Drawing.SystemColors.Info;
			textBox_Card_Number_10H.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBox_Card_Number_10H.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			textBox_Card_Number_10H.Font = new System.Drawing.Font("Courier New", 12f, System.Drawing.FontStyle.Bold);
			textBox_Card_Number_10H.Location = new System.Drawing.Point(136, 18);
			textBox_Card_Number_10H.MaxLength = 15;
			textBox_Card_Number_10H.Name = "textBox_Card_Number_10H";
			textBox_Card_Number_10H.Size = new System.Drawing.Size(162, 26);
			textBox_Card_Number_10H.TabIndex = 4;
			textBox_Card_Number_10H.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			textBox_Card_Number_10H.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBox_Card_Number_10H_KeyPress);
			textBox_Card_Number_10H.KeyUp += new System.Windows.Forms.KeyEventHandler(textBox_Card_Number_10H_KeyUp);
			checkBox_LockCard.AutoSize = true;
			checkBox_LockCard.Enabled = false;
			checkBox_LockCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			checkBox_LockCard.Location = new System.Drawing.Point(364, 336);
			checkBox_LockCard.Name = "checkBox_LockCard";
			checkBox_LockCard.Size = new System.Drawing.Size(144, 17);
			checkBox_LockCard.TabIndex = 4;
			checkBox_LockCard.Text = "Zablokuj kartę po zapisie";
			checkBox_LockCard.UseVisualStyleBackColor = true;
			groupBoxRFID_STAT.Controls.Add(label_Reader_Status);
			groupBoxRFID_STAT.Controls.Add(label_Reader);
			groupBoxRFID_STAT.Controls.Add(button_Reader_Exit);
			groupBoxRFID_STAT.Controls.Add(button_Reader_Init);
			groupBoxRFID_STAT.Controls.Add(pictureBox_ReaderStatus);
			groupBoxRFID_STAT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			groupBoxRFID_STAT.Location = new System.Drawing.Point(25, 26);
			groupBoxRFID_STAT.Name = "groupBoxRFID_STAT";
			groupBoxRFID_STAT.Size = new System.Drawing.Size(473, 114);
			groupBoxRFID_STAT.TabIndex = 0;
			groupBoxRFID_STAT.TabStop = false;
			groupBoxRFID_STAT.Text = "Status";
			label_Reader_Status.AutoSize = true;
			label_Reader_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			label_Reader_Status.ForeColor = System.Drawing.Color.Red;
			label_Reader_Status.Location = new System.Drawing.Point(103, 88);
			label_Reader_Status.Name = "label_Reader_Status";
			label_Reader_Status.Size = new System.Drawing.Size(132, 13);
			label_Reader_Status.TabIndex = 5;
			label_Reader_Status.Text = "Czytnik niepodłączony......";
			label_Reader.AutoSize = true;
			label_Reader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			label_Reader.Location = new System.Drawing.Point(55, 88);
			label_Reader.Name = "label_Reader";
			label_Reader.Size = new System.Drawing.Size(43, 13);
			label_Reader.TabIndex = 4;
			label_Reader.Text = "Status :";
			button_Reader_Exit.Enabled = false;
			button_Reader_Exit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			button_Reader_Exit.Location = new System.Drawing.Point(284, 31);
			button_Reader_Exit.Name = "button_Reader_Exit";
			button_Reader_Exit.Size = new System.Drawing.Size(127, 34);
			button_Reader_Exit.TabIndex = 2;
			button_Reader_Exit.Text = "Rozłącz";
			button_Reader_Exit.UseVisualStyleBackColor = true;
			button_Reader_Exit.Click += new System.EventHandler(button_Reader_Exit_Click);
			button_Reader_Init.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			button_Reader_Init.Location = new System.Drawing.Point(92, 29);
			button_Reader_Init.Name = "button_Reader_Init";
			button_Reader_Init.Size = new System.Drawing.Size(127, 34);
			button_Reader_Init.TabIndex = 1;
			button_Reader_Init.Text = "Połącz";
			button_Reader_Init.UseVisualStyleBackColor = true;
			button_Reader_Init.Click += new System.EventHandler(button_Reader_Init_Click);
			pictureBox_ReaderStatus.Image = Properties.Resources.image_red;
			pictureBox_ReaderStatus.Location = new System.Drawing.Point(12, 29);
			pictureBox_ReaderStatus.Name = "pictureBox_ReaderStatus";
			pictureBox_ReaderStatus.Size = new System.Drawing.Size(34, 34);
			pictureBox_ReaderStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			pictureBox_ReaderStatus.TabIndex = 0;
			pictureBox_ReaderStatus.TabStop = false;
			button_CardWrite.Enabled = false;
			button_CardWrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			button_CardWrite.Image = Properties.Resources.Very_Small_Arrow_R;
			button_CardWrite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			button_CardWrite.Location = new System.Drawing.Point(364, 250);
			button_CardWrite.Name = "button_CardWrite";
			button_CardWrite.Padding = new System.Windows.Forms.Padding(5, 0, 10, 0);
			button_CardWrite.Size = new System.Drawing.Size(134, 52);
			button_CardWrite.TabIndex = 3;
			button_CardWrite.Text = "Zapisz kartę";
			button_CardWrite.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button_CardWrite.UseVisualStyleBackColor = true;
			button_CardWrite.Click += new System.EventHandler(button_CardWrite_Click);
			button_CardRead.Enabled = false;
			button_CardRead.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			button_CardRead.Image = Properties.Resources.Very_Small_Arrow_L;
			button_CardRead.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			button_CardRead.Location = new System.Drawing.Point(364, 175);
			button_CardRead.Name = "button_CardRead";
			button_CardRead.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
			button_CardRead.Size = new System.Drawing.Size(134, 52);
			button_CardRead.TabIndex = 2;
			button_CardRead.Text = "Odczytaj kartę";
			button_CardRead.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			button_CardRead.UseVisualStyleBackColor = true;
			button_CardRead.Click += new System.EventHandler(button_CardRead_Click);
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(19, 476);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(35, 13);
			label2.TabIndex = 23;
			label2.Text = "label2";
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(778, 491);
			base.Controls.Add(label2);
			base.Controls.Add(groupBoxRFID);
			base.Controls.Add(myButtonOK);
			base.Controls.Add(label1);
			base.Controls.Add(listBoxRFID);
			base.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			base.MaximizeBox = false;
			base.Name = "EdytorKart";
			Text = "EdytorKart";
			base.Load += new System.EventHandler(EdytorKart_Load);
			base.FormClosed += new System.Windows.Forms.FormClosedEventHandler(EdytorKart_FormClosed);
			((System.ComponentModel.ISupportInitialize)errorProvider1).EndInit();
			groupBoxRFID.ResumeLayout(false);
			groupBoxRFID.PerformLayout();
			groupBoxFORMAT_RFID.ResumeLayout(false);
			groupBoxFORMAT_RFID.PerformLayout();
			groupBoxRFID_STAT.ResumeLayout(false);
			groupBoxRFID_STAT.PerformLayout();
			((System.ComponentModel.ISupportInitialize)pictureBox_ReaderStatus).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
