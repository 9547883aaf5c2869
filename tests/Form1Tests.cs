/*
 * Drives a shown Form1 as a user would, then checks what it paints and reports. Clicks are sent by
 * calling the panel's protected OnMouseDown through reflection at square centres. The board is
 * read back by drawing the panel to a bitmap and sampling pixels, and progress is read from the
 * status label's text. xUnit builds a new Form1Tests for each test, so each test starts from a
 * freshly shown form.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Chess_Knights
{
	// One class, so that the forms are never made in parallel.
	public class Form1Tests
	{
		private Form1 form = new Form1();

		private Control Find(string name)
		{
			return this.form.Controls[name];
		}

		private void Click(int x, int y)
		{
			// Squares are 48 pixels, so x * 48 + 24 is a square's centre in client coordinates:
			// square (1, 2) is clicked at (72, 120), and Click(8, 0) lands at 408, past the eighth
			// column.
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Find("chessPanel"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, x * 48 + 24, y * 48 + 24, 0) });
		}

		// The colours at a corner and at the centre (where the X crosses) of each square.
		private Color[,,] Board()
		{
			Control panel = Find("chessPanel");
			Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
			panel.DrawToBitmap(bitmap, new Rectangle(0, 0, panel.Width, panel.Height));
			// DrawToBitmap draws the border too, while the grid starts at the client area, so each
			// sample is shifted by half the width difference.
			int border = (panel.Width - panel.ClientSize.Width) / 2;
			Color[,,] board = new Color[8, 8, 2];
			for( int x = 0; x < 8; x++ )
				for( int y = 0; y < 8; y++ )
				{
					board[x, y, 0] = bitmap.GetPixel(x * 48 + 24 + border, y * 48 + 4 + border);
					board[x, y, 1] = bitmap.GetPixel(x * 48 + 24 + border, y * 48 + 24 + border);
				}
			return board;
		}

		private string Status()
		{
			return Find("statusLabel").Text;
		}

		public Form1Tests()
		{
			this.form.Show();
		}

		[Fact]
		public void Start_ShowsIconEmptyCountAndCheckerBoard()
		{
			Color[,,] board = Board();

			Assert.NotNull(this.form.Icon);
			Assert.Equal("You've done 0 out of 64.", Status());
			Assert.False(Find("undoButton").Enabled);
			for( int x = 0; x < 8; x++ )
				for( int y = 0; y < 8; y++ )
				{
					Assert.Equal(((x + y) % 2 == 0 ? Color.Black : Color.White).ToArgb(), board[x, y, 0].ToArgb());
					// At the start no square is marked, so corner and centre colours match.
					Assert.Equal(board[x, y, 0], board[x, y, 1]);
				}
		}

		[Fact]
		public void Moves_TakeOnlyUnvisitedKnightMovesOnTheBoard()
		{
			Click(8, 0);	// off the board
			Click(0, 0);
			Click(1, 2);
			Click(2, 2);	// not a knight's move
			Click(0, 0);	// a knight's move, but visited
			Color[,,] board = Board();

			Assert.Equal("You've done 2 out of 64.", Status());
			Assert.True(Find("undoButton").Enabled);
			Assert.Equal(Color.Red.ToArgb(), board[1, 2, 1].ToArgb());
			Assert.Equal(Color.White.ToArgb(), board[0, 0, 1].ToArgb());
			Assert.Equal(board[2, 2, 0], board[2, 2, 1]);
		}

		[Fact]
		public void Undo_TakesBackOneMoveAndJudgesFromThePreviousSquare()
		{
			Click(0, 0);
			Click(1, 2);
			Click(2, 4);
			((Button)Find("undoButton")).PerformClick();

			Assert.Equal("You've done 2 out of 64.", Status());
			Assert.False(Find("undoButton").Enabled);
			Assert.Equal(Color.Red.ToArgb(), Board()[1, 2, 1].ToArgb());

			// (4, 5) is a knight's move from (2, 4) but three columns and three rows from (1, 2),
			// so the count must stay at 2.
			Click(4, 5);	// a knight's move from the undone square only
			Assert.Equal("You've done 2 out of 64.", Status());
			Click(3, 3);
			Assert.Equal("You've done 3 out of 64.", Status());
		}

		[Fact]
		public void Reset_ClearsTheBoardAndLetsAnySquareStart()
		{
			Click(0, 0);
			Click(1, 2);
			((Button)Find("resetButton")).PerformClick();
			Color[,,] board = Board();

			Assert.Equal("You've done 0 out of 64.", Status());
			Assert.False(Find("undoButton").Enabled);
			for( int x = 0; x < 8; x++ )
				for( int y = 0; y < 8; y++ )
					Assert.Equal(board[x, y, 0], board[x, y, 1]);

			Click(7, 7);
			Assert.Equal("You've done 1 out of 64.", Status());
		}
	}
}
