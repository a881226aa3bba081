/*
 * Runs the built program as its own mono process, types the path of a small PNG into its standard
 * input, and checks the picture it writes beside that file. Each result pixel should hold the
 * rounded mean of the input pixel's three channels in all of red, green and blue.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace pic_bnw
{
  public class ProgramTests
  {
    // 351 / 3 is 117 exactly; 1 / 3 rounds down to 0, 2 / 3 up to 1.
    [Fact]
    public void GraysOutTheTypedPictureIntoAResultBesideIt()
    {
      // A new randomly named folder keeps a result_picture.png left by another run from passing
      // the checks.
      var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
      var picture = new Bitmap(3, 1);
      picture.SetPixel(0, 0, Color.FromArgb(200, 100, 51));
      picture.SetPixel(1, 0, Color.FromArgb(0, 0, 1));
      picture.SetPixel(2, 0, Color.FromArgb(0, 0, 2));
      picture.Save(Path.Combine(folder, "picture.png"));
      var program = Process.Start(new ProcessStartInfo("mono", typeof(Program).Assembly.Location) { UseShellExecute = false, RedirectStandardInput = true });
      program.StandardInput.WriteLine(Path.Combine(folder, "picture.png"));
      // The 60-second limit turns a hung program into a failed test; only after it exits can the
      // exit code be read.
      Assert.True(program.WaitForExit(60000));
      Assert.Equal(0, program.ExitCode);
      var result = new Bitmap(Path.Combine(folder, "result_picture.png"));
      Assert.Equal(ImageFormat.Png, result.RawFormat);
      Assert.Equal(new Size(3, 1), result.Size);
      Assert.Equal(Color.FromArgb(117, 117, 117), result.GetPixel(0, 0));
      Assert.Equal(Color.FromArgb(0, 0, 0), result.GetPixel(1, 0));
      Assert.Equal(Color.FromArgb(1, 1, 1), result.GetPixel(2, 0));
    }
  }
}
