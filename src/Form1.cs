/*
 * Runs a knight's-tour puzzle on an 8x8 board. The first click may pick any square, and each later
 * click must be an unvisited square a knight's move from the last one. XList keeps the visited
 * squares in order, and the paint handler redraws the board from it. LastMove and TwoMove let one
 * undo step back a move. Every change repaints the panel and updates the count label.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Chess_Knights
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel chessPanel;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Visited squares in click order; the final entry is the knight's current square.
		/// </summary>
		private ArrayList XList;
		private Button resetButton;
		private Button undoButton;
		private Point LastMove;
		private Label statusLabel;
		/// <summary>
		/// The square before LastMove, which undo restores. Only one step is kept, so undo disables
		/// itself after use.
		/// </summary>
		private Point TwoMove;

		public Form1()
		{
			InitializeComponent();
			this.XList = new ArrayList();
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(Form1));
			this.chessPanel = new System.Windows.Forms.Panel ();
			this.resetButton = new System.Windows.Forms.Button ();
			this.undoButton = new System.Windows.Forms.Button ();
			this.statusLabel = new System.Windows.Forms.Label ();
			this.SuspendLayout();
			// 
			// chessPanel
			// 
			this.chessPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.chessPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.chessPanel.Location = new System.Drawing.Point (24, 8);
			this.chessPanel.Name = "chessPanel";
			this.chessPanel.Size = new System.Drawing.Size (386, 386);
			this.chessPanel.TabIndex = 0;
			this.chessPanel.Paint += new System.Windows.Forms.PaintEventHandler (this.chessPanel_Paint);
			this.chessPanel.MouseDown += new System.Windows.Forms.MouseEventHandler (this.chessPanel_MouseDown);
			// 
			// resetButton
			// 
			this.resetButton.Font = new System.Drawing.Font ("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.resetButton.Location = new System.Drawing.Point (232, 456);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size (152, 72);
			this.resetButton.TabIndex = 1;
			this.resetButton.Text = "RESET";
			this.resetButton.Click += new System.EventHandler (this.resetButton_Click);
			// 
			// undoButton
			// 
			this.undoButton.Enabled = false;
			this.undoButton.Font = new System.Drawing.Font ("Microsoft Sans Serif", 14.25f, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.undoButton.Location = new System.Drawing.Point (56, 456);
			this.undoButton.Name = "undoButton";
			this.undoButton.Size = new System.Drawing.Size (152, 72);
			this.undoButton.TabIndex = 2;
			this.undoButton.Text = "UNDO";
			this.undoButton.Click += new System.EventHandler (this.undoButton_Click);
			// 
			// statusLabel
			// 
			this.statusLabel.Font = new System.Drawing.Font ("Microsoft Sans Serif", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusLabel.Location = new System.Drawing.Point (140, 408);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size (168, 32);
			this.statusLabel.TabIndex = 3;
			this.statusLabel.Text = "You\'ve done 0 out of 64.";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.ClientSize = new System.Drawing.Size (448, 550);
			this.Controls.AddRange (new System.Windows.Forms.Control[] {
				 this.statusLabel,
				 this.undoButton,
				 this.resetButton,
				 this.chessPanel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject ("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "Chess Game";
			this.ResumeLayout (false);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void chessPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

			#region Create Chess Board
			
			Graphics g = e.Graphics;
			Color tempColor = Color.White;
			// x starts at -1 so that the first increment lands on column 0.
			int x = -1, y = 0;

			for( int i = 0; i < 64; i++)
			{
				if(tempColor == Color.White)
					tempColor = Color.Black;
				else
					tempColor = Color.White;

				x++;

				if( x == 8 ) // 8x8
				{
					x = 0;
					y++;

					// A second flip at each row wrap starts the new row with the same colour that
					// ended the row above, which makes the checkerboard: (0,0) is black and (0,1)
					// is white.
					if(tempColor == Color.White)
						tempColor = Color.Black;
					else
						tempColor = Color.White;
				}

				using( SolidBrush brush = new SolidBrush(tempColor) )
					g.FillRectangle(brush,x*48,y*48,48,48);

				if( XList.IndexOf(new Point(x, y)) != -1 )
				{
					// The Last Move
					if(XList.IndexOf(new Point(x, y)) == XList.Count-1 )
					{
						using( Pen pen = new Pen(Color.Red, 4) )
						{
							g.DrawLine( pen, x*48, y*48, x*48+48, y*48+48);
							g.DrawLine( pen, x*48+48, y*48, x*48, y*48+48);
						}
					}
					else
					{
						// Earlier visits are crossed in the colour opposite the square's colour.
						using( Pen pen = new Pen(((tempColor == Color.White)?Color.Black:Color.White), 4) )
						{
							g.DrawLine( pen, x*48, y*48, x*48+48, y*48+48);
							g.DrawLine( pen, x*48+48, y*48, x*48, y*48+48);
						}
						
					}
				}
			}

			#endregion
		
		}

		private void undoButton_Click(object sender, System.EventArgs e)
		{
			XList.RemoveAt(XList.Count-1);

			this.undoButton.Enabled = false;

			this.LastMove = this.TwoMove;

			this.chessPanel.Invalidate();

			this.statusLabel.Text = String.Format("You've done {0} out of 64.", XList.Count);
		}

		private void chessPanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Squares are 48 pixels wide, but the panel is 386 pixels, so a click at 384 or beyond
			// yields 8, which the next check rejects.
			Point square = new Point(e.X / 48, e.Y / 48);
			// dx*dy equals 2 only for offsets (1,2) or (2,1), which are exactly a knight's moves.
			int dx = Math.Abs(square.X - this.LastMove.X), dy = Math.Abs(square.Y - this.LastMove.Y);

			// Off the board, or after the first move a visited square or one that is not a knight's move
			if( square.X > 7 || square.Y > 7 || (XList.Count > 0 && (XList.IndexOf(square) != -1 || dx * dy != 2)) )
				return;

			this.TwoMove = this.LastMove;
			this.LastMove = square;
			XList.Add(square);

			this.undoButton.Enabled = true;

			this.chessPanel.Invalidate();

			this.statusLabel.Text = String.Format("You've done {0} out of 64.", XList.Count);
		}

		private void resetButton_Click(object sender, System.EventArgs e)
		{
			// LastMove is left unchanged, but with the list empty the next click is accepted on
			// any square.
			XList.Clear();

			this.undoButton.Enabled = false;

			this.chessPanel.Invalidate();

			this.statusLabel.Text = String.Format("You've done {0} out of 64.", XList.Count);
		}
	}
}
