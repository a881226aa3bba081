// Stand-in for the GraphABC unit: a Windows Forms window showing the bitmap all drawing goes to.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC
{
  public static class GraphABC
  {
    static readonly object Sync = new object();

    static Bitmap Bitmap = new Bitmap(1, 1);

    static Form Form;

    public static void __InitModule__()
    {
      var shown = new ManualResetEvent(false);
      new Thread(() =>
      {
        Form = new Form { BackColor = Color.White };
        Form.Paint += (sender, e) =>
        {
          lock (Sync)
          {
            e.Graphics.DrawImageUnscaled(Bitmap, 0, 0);
          }
        };
        Form.Shown += (sender, e) => shown.Set();
        new System.Windows.Forms.Timer { Interval = 50, Enabled = true }.Tick += (sender, e) => Form.Invalidate();
        Application.Run(Form);
      }) { IsBackground = true }.Start();
      shown.WaitOne();
    }

    internal static void Draw(Action<Graphics> draw)
    {
      lock (Sync)
      {
        using (var graphics = Graphics.FromImage(Bitmap))
        {
          draw(graphics);
        }
      }
    }

    public static GraphABCWindow Window() => new GraphABCWindow();

    /// <summary>
    /// Text is always drawn in the system default font in black with no background filled behind
    /// it, whereas GraphABC's TextOut applies its current font and brush settings.
    /// </summary>
    public static void TextOut(int x, int y, string s) => Draw(graphics => graphics.DrawString(s, SystemFonts.DefaultFont, Brushes.Black, x, y));

    public static Color GetPixel(int x, int y)
    {
      lock (Sync)
      {
        return Bitmap.GetPixel(x, y);
      }
    }

    public static void PutPixel(int x, int y, Color c)
    {
      lock (Sync)
      {
        Bitmap.SetPixel(x, y, c);
      }
    }

    public static Color RGB(int r, int g, int b) => Color.FromArgb(r, g, b);

    public static int GetRed(Color c) => c.R;

    public static int GetGreen(Color c) => c.G;

    public static int GetBlue(Color c) => c.B;

    public class GraphABCWindow
    {
      public string Title { set { Form.Invoke((Action)(() => Form.Text = value)); } }

      public bool IsFixedSize
      {
        set
        {
          Form.Invoke((Action)(() =>
          {
            Form.FormBorderStyle = value ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
            Form.MaximizeBox = !value;
          }));
        }
      }

      public int Width
      {
        get { lock (Sync) { return Bitmap.Width; } }
        set { SetSize(value, Height); }
      }

      public int Height
      {
        get { lock (Sync) { return Bitmap.Height; } }
        set { SetSize(Width, value); }
      }

      static void SetSize(int width, int height)
      {
        var bitmap = new Bitmap(width, height);
        lock (Sync)
        {
          using (var graphics = Graphics.FromImage(bitmap))
          {
            graphics.Clear(Color.White);
            graphics.DrawImageUnscaled(Bitmap, 0, 0);
          }
          Bitmap = bitmap;
        }
        Form.Invoke((Action)(() => Form.ClientSize = bitmap.Size));
      }

      public void Save(string fileName)
      {
        var extension = Path.GetExtension(fileName).ToLowerInvariant();
        lock (Sync)
        {
          Bitmap.Save(fileName, extension == ".jpg" || extension == ".jpeg" ? ImageFormat.Jpeg : extension == ".bmp" ? ImageFormat.Bmp : extension == ".gif" ? ImageFormat.Gif : ImageFormat.Png);
        }
      }
    }
  }

  public class Picture
  {
    readonly Bitmap image;

    public Picture(string fileName) => image = new Bitmap(fileName);

    public int Width => image.Width;

    public int Height => image.Height;

    public void Draw(int x, int y) => GraphABC.Draw(graphics => graphics.DrawImage(image, x, y, image.Width, image.Height));
  }
}
