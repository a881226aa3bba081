// Stand-ins for the PABCSystem, PABCExtensions and __RedirectIOMode units; nothing is redirected.
using System;
using System.Collections.Generic;

namespace PABCSystem
{
  public static class PABCSystem
  {
    public static Dictionary<string, object> __CONFIG__ = new Dictionary<string, object>();

    // Read takes the line but its end, which Readln skips.
    static bool lineEndLeft;

    public static void __InitModule__()
    {
    }

    public static void __FinalizeModule__()
    {
    }

    public static int Round(double x) => (int)Math.Round(x);

    public static void Read(ref string s)
    {
      s = Console.ReadLine();
      lineEndLeft = true;
    }

    public static void Readln()
    {
      if (!lineEndLeft)
      {
        Console.ReadLine();
      }
      lineEndLeft = false;
    }

    public static void Halt() => Environment.Exit(0);
  }
}

namespace PABCExtensions
{
  public static class PABCExtensions
  {
    public static void __InitModule__()
    {
    }
  }
}

namespace __RedirectIOMode
{
  public static class __RedirectIOMode
  {
    public static void __InitModule__()
    {
    }
  }
}
