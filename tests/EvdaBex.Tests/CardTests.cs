/*
 * Tests the Felica port and frmMain's card reading by writing IDm hex into the temp file named by
 * FELICA_CARD. The tests then call the handlers through FormHelper and collect the dialogs they
 * open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static EvdaBex.Tests.FormHelper;

namespace EvdaBex.Tests
{
    public class CardTests
    {
        // The stand-in reader's card place: FELICA_CARD names a file holding the IDm.
        static readonly string card = Path.GetTempFileName();

        /// <summary>
        /// Sets the variable once for the whole process, before any test in this class runs.
        /// </summary>
        static CardTests()
        {
            Environment.SetEnvironmentVariable("FELICA_CARD", card);
        }

        /// <summary>
        /// Writing "" leaves no card on the reader, so Polling returns null.
        /// </summary>
        static void PutCard(string idm)
        {
            File.WriteAllText(card, idm);
        }

        [Fact]
        public void PollingGivesTheIdmOfTheCardOnTheReader()
        {
            // Polling returns an IDm only between Open and End. After End, IsOpen is false and
            // Polling gives null even when a card is present.
            var port = new Felica.Port();
            Assert.True(port.Init());
            Assert.True(port.Open());
            PutCard("0123456789abcdef");
            // Lower-case hex is accepted: 16 digits become these 8 bytes.
            Assert.Equal(new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF }, port.Polling());
            PutCard("");
            Assert.Null(port.Polling());
            port.End();
            Assert.False(port.IsOpen);
            Assert.Null(port.Polling());

            PutCard("1122334455667788");
            // Test reads the card even after End.
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88 }, Felica.Port.Test());
        }

        [Fact]
        public void ManualReadFillsTheSelectedRowAndRefusesACardAlreadyInTheList()
        {
            // CSV fields are group, user, password, domain and an optional card. Grid cell 5 holds
            // the 16 hex digits and cell 6 the spaced form.
            using (var main = ShowMain())
            {
                var grid = LoadCsv(main, "A,user1,pw1,dom\r\nA,user2,pw2,dom\r\n");
                PutCard("");
                // With no card, no dialog opens and the selected row stays empty.
                Assert.Empty(AnswerDialogs(() => Call(main, "btnRead_Click", null, null)));
                Assert.Equal("", grid.Rows[0].Cells[5].Value);

                PutCard("0123456789ABCDEF");
                string[] shown = AnswerDialogs(() => Call(main, "btnRead_Click", null, null));
                // Exactly one dialog opens, and it shows the ID read.
                Assert.Contains("0123456789ABCDEF", shown.Single());
                Assert.Equal("0123456789ABCDEF", grid.Rows[0].Cells[5].Value);
                Assert.Equal("01 23 45 67 89 AB CD EF", grid.Rows[0].Cells[6].Value);

                // The same card for row 1 is refused with an error, and row 1 stays empty.
                grid.CurrentCell = grid.Rows[1].Cells[5];
                shown = AnswerDialogs(() => Call(main, "btnRead_Click", null, null));
                Assert.Equal("エラー: 既に読込まれているカードです", shown.Single());
                Assert.Equal("", grid.Rows[1].Cells[5].Value);
            }
        }

        [Fact]
        public void AutomaticTickFillsTheCurrentEmptyRowAndMovesOn()
        {
            using (var main = ShowMain())
            {
                // Row 0 already has a card, so the timer must fill the current row 1.
                var grid = LoadCsv(main, "A,user1,pw1,dom,00000000000000AA\r\nA,user2,pw2,dom\r\nA,user3,pw3,dom\r\n");
                grid.CurrentCell = grid.Rows[1].Cells[5];

                PutCard("00000000000000BB");
                Assert.Single(AnswerDialogs(() => Call(main, "timer1_Tick", null, null)));
                Assert.Equal("00000000000000BB", grid.Rows[1].Cells[5].Value);
                // After filling a row, the current row moves to the next one.
                Assert.Equal(2, grid.CurrentRow.Index);

                // The card left lying on the reader is not given to the next row.
                Assert.Empty(AnswerDialogs(() => Call(main, "timer1_Tick", null, null)));
                // The card already read stays on the reader, so row 2 stays empty.
                Assert.Equal("", grid.Rows[2].Cells[5].Value);

                // A different card fills row 2.
                PutCard("00000000000000CC");
                Assert.Single(AnswerDialogs(() => Call(main, "timer1_Tick", null, null)));
                Assert.Equal("00000000000000CC", grid.Rows[2].Cells[5].Value);
            }
        }
    }
}
