/*
 * Loads an image from a path the user types, draws it in a window sized to that picture, turns
 * each window pixel gray and saves the window next to the source as "result_" plus the file name.
 * Main sets up the modules, clears the shared path and then runs the conversion. The path and
 * picture are kept in static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GraphABC;
using PABCSystem;
using PABCExtensions;

namespace pic_bnw
{
  [ModuleDependency(count = 4, NamespaceName = "\u0010__RedirectIOMode\u0008GraphABC\nPABCSystem\u000EPABCExtensions")]
  public class Program
  {
    public static GraphABC.Picture Picture;
    
    public static int GrayLevel;
    
    public static string FilePath;
    
    public static bool Initialized;
    
    public static void Main()
    {
      InitializeModules();
      ResetFilePath();
      ConvertToGrayscale();
      PABCSystem.PABCSystem.__FinalizeModule__();
    }
    
    /// <summary>
    /// Divides by 3.0 so the mean keeps its fraction before rounding: (10, 20, 31) gives 61 / 3 =
    /// 20.33, which rounds to 20. Byte inputs keep the result in 0..255.
    /// </summary>
    public static int grayout(int r, int g, int b)
    {
      return PABCSystem.PABCSystem.Round(((r + g) + b) / 3d);
    }
    
    public static void ConvertToGrayscale()
    {
      GraphABC.GraphABC.Window().Title = "Tupa gray out";
      GraphABC.GraphABC.Window().IsFixedSize = true;
      GraphABC.GraphABC.Window().Height = 30;
      GraphABC.GraphABC.Window().Width = 450;
      GraphABC.GraphABC.TextOut(0, 0, "Введите путь к картинке. Если картинка находится в той же папке что");
      GraphABC.GraphABC.TextOut(0, 15, "и программа, то можно указать только имя фала с расширением.");
      PABCSystem.PABCSystem.Read(ref FilePath);
      PABCSystem.PABCSystem.Readln();
      Picture = new GraphABC.Picture(FilePath);
      // The loops below read their bounds from the window, so the window must match the picture's
      // size first.
      GraphABC.GraphABC.Window().Height = Picture.Height;
      GraphABC.GraphABC.Window().Width = Picture.Width;
      Picture.Draw(0, 0);
      int height = GraphABC.GraphABC.Window().Height;
      for (int y = 0; y < height; y++)
      {
        int width = GraphABC.GraphABC.Window().Width;
        for (int x = 0; x < width; x++)
        {
          // Colours are read back from the window after Draw, not from the Picture object.
          GrayLevel = grayout(GraphABC.GraphABC.GetRed(GraphABC.GraphABC.GetPixel(x, y)), GraphABC.GraphABC.GetGreen(GraphABC.GraphABC.GetPixel(x, y)), GraphABC.GraphABC.GetBlue(GraphABC.GraphABC.GetPixel(x, y)));
          GraphABC.GraphABC.PutPixel(x, y, GraphABC.GraphABC.RGB((byte)GrayLevel, (byte)GrayLevel, (byte)GrayLevel));
        }
      }
      // "cat.png" has an empty directory, so the output is "result_cat.png" relative to the
      // working folder. The ?? turns a null directory into an empty one.
      GraphABC.GraphABC.Window().Save(Path.Combine(Path.GetDirectoryName(FilePath) ?? "", "result_" + Path.GetFileName(FilePath)));
      PABCSystem.PABCSystem.Halt();
    }
    
    public static void InitializeModules()
    {
      // Guards against a second run, because Dictionary.Add throws on the repeated "locale" keys.
      if (Initialized == false)
      {
        Initialized = true;
        {
          ((Dictionary<string, object>)PABCSystem.PABCSystem.__CONFIG__).Add("locale", "ru");
          ((Dictionary<string, object>)PABCSystem.PABCSystem.__CONFIG__).Add("full_locale", "ru-RU");
          __RedirectIOMode.__RedirectIOMode.__InitModule__();
          GraphABC.GraphABC.__InitModule__();
          PABCSystem.PABCSystem.__InitModule__();
          PABCExtensions.PABCExtensions.__InitModule__();
        }
      }
    }
    
    public static void ResetFilePath()
    {
      FilePath = "";
    }
  }
}

public class ModuleDependencyAttribute : Attribute
{
  public string NamespaceName;
  
  public int count;
}
