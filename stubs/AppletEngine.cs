// Stand-in for the AppletEngine library, which loads the device's control-panel applets (*.cpl).
// Native .cpl libraries can't load here, so a .cpl file here is a text file with one applet name a
// line. Only the members that Form1 calls.
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace AppletEngine
{
   public class AppletEngine
   {
      public FileInfo[] FindAppletLibraries(string path)
      {
         return new DirectoryInfo(path).GetFiles("*.cpl");
      }

      public ArrayList CreateApplets(FileInfo[] files, IntPtr hwnd)
      {
         ArrayList libraries = new ArrayList();
         foreach (FileInfo file in files)
         {
            libraries.Add(new AppletLibrary(file));
         }
         return libraries;
      }
   }

   public class AppletLibrary
   {
      private ArrayList applets = new ArrayList();

      public AppletLibrary(FileInfo file)
      {
         string[] names = File.ReadAllLines(file.FullName);
         for (int i = 0; i < names.Length; i++)
         {
            applets.Add(new Applet(file.Name, i, names[i]));
         }
      }

      public ArrayList Applets { get { return applets; } }
   }

   public class Applet
   {
      private string fileName;
      private int index;
      private string name;
      // Blank images: the device's applet icons can't be had here.
      private Image smallImage = new Bitmap(16, 16);
      private Image largeImage = new Bitmap(32, 32);

      public Applet(string fileName, int index, string name)
      {
         this.fileName = fileName;
         this.index = index;
         this.name = name;
      }

      public string Name { get { return name; } }

      public Image SmallImage { get { return smallImage; } }

      public Image LargeImage { get { return largeImage; } }

      // What ctlpnl.exe takes: "<file name>,<index>".
      public override string ToString()
      {
         return fileName + "," + index;
      }
   }
}
