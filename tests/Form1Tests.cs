/*
 * Drives Form1 end to end: each test builds it from command-line style arguments, shows it, then
 * reads and changes its private controls by reflection. Fixture files and folders are written
 * under /Windows, beside the test assembly or in the current user's registry before the form is
 * built, and are removed in finally blocks so later tests start clean. Tap selects a list row by
 * its text one or more times. Tests that close the form do so through its menu items and then
 * check that it was disposed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AppManager;
using Microsoft.Win32;
using Xunit;

// Mono's Windows Forms wants its forms on one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppManager.Tests
{
   public class Form1Tests
   {
      /// <summary>
      /// Rooted path; the Programs test puts its folder here and expects Form1 to list it.
      /// </summary>
      const string Programs = "/Windows/Start Menu/Programs";
      /// <summary>
      /// Folder of the assembly holding Form1; the OK test looks for its icon bitmap here, and the
      /// utils test writes into a sibling of it.
      /// </summary>
      static readonly string AppDir = Path.GetDirectoryName(typeof(Form1).Assembly.Location);

      /// <summary>
      /// Binds the C library's symlink, which returns 0 on success; its result is not checked.
      /// </summary>
      [DllImport("libc")]
      static extern int symlink(string target, string link);

      static Form1Tests()
      {
         // Made once per run so the folder exists even with no fixtures; CreateDirectory does
         // nothing if it is already there.
         Directory.CreateDirectory(Programs);
      }

      static Form1 New(params string[] args)
      {
         Form1 form = new Form1(args);
         // Shown so the form has gone through its load stage before any test reads its controls.
         form.Show();
         return form;
      }

      static T Get<T>(Form1 form, string name)
      {
         // Reads a private instance field by name; if the field is renamed, GetField returns null
         // and the test fails with a NullReferenceException, and a wrong T fails the cast.
         return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
      }

      static ListView List(Form1 form) { return Get<ListView>(form, "listViewApps"); }

      static string[] Names(Form1 form)
      {
         return List(form).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
      }

      static void Tap(Form1 form, string name, int times = 1)
      {
         for (int i = 0; i < times; i++)
         {
            // The index is looked up again on each pass because a tap may refill the list; a
            // missing name gives -1, and Items[-1] throws.
            List(form).Items[Array.IndexOf(Names(form), name)].Selected = true;
         }
      }

      [Fact]
      public void StartCapsSizesAndListsTheFirstListGiven()
      {
         using (Form1 form = New("-pos=3", "-pw=100", "-ph=100", "-dg=3", "-key=K"))
         {
            // The asserted 68x66 is smaller than the requested 100x100, so the form is expected to
            // cap the picture size.
            Assert.Equal(new Size(68, 66), Get<PictureBox>(form, "pictureBox").Size);
            Assert.Equal("Все папки", Get<ComboBox>(form, "comboBoxFolders").Text);
            Assert.False(Get<MenuItem>(form, "menuItem1").Enabled);
            string[] dirs = new DirectoryInfo("/").GetDirectories().Select(d => d.Name).ToArray();
            // Both sides are sorted, so only the set of root folders is checked, not their order.
            Assert.Equal(dirs.OrderBy(n => n), Names(form).OrderBy(n => n));
         }
      }

      [Fact]
      public void ProgramsListsFoldersAndShortcutsAndGoesBackUp()
      {
         string top = Path.Combine(Programs, "AppManagerTest");
         Directory.CreateDirectory(Path.Combine(top, "Sub"));
         foreach (string file in new[] { "a.lnk", "b.lnk", "icon.lnk", "notes.txt" })
         {
            File.WriteAllText(Path.Combine(top, file), "");
         }
         try
         {
            using (Form1 form = New("-pos=1", "-pw=16", "-ph=16"))
            {
               Assert.Contains("AppManagerTest", Names(form));
               Assert.DoesNotContain("..", Names(form));
               // Two taps open the folder, after which a ".." row comes first.
               Tap(form, "AppManagerTest", 2);
               Assert.Equal("..", Names(form)[0]);
               // Ordinal order puts Sub first; icon.lnk and notes.txt are expected to be left out,
               // and shortcuts are shown without their extension.
               Assert.Equal(new[] { "Sub", "a", "b" }, Names(form).Skip(1).OrderBy(n => n, StringComparer.Ordinal));
               Assert.All(List(form).Items.Cast<ListViewItem>(), i => Assert.True(i.ImageIndex >= 0));
               // The image size follows -pw=16 and -ph=16.
               Assert.Equal(new Size(16, 16), List(form).LargeImageList.ImageSize);
               // Going up from the test folder returns to the Programs list, where no ".." row is
               // shown.
               Tap(form, "..", 2);
               Assert.Contains("AppManagerTest", Names(form));
               Assert.DoesNotContain("..", Names(form));
            }
         }
         finally
         {
            // The recursive delete also removes Sub and the four files, even when an assertion
            // failed.
            Directory.Delete(top, true);
         }
      }

      [Fact]
      public void SettingsListsAppletsAndChoosingOneGivesCtlpnl()
      {
         // The applet stub reads one applet name per line, so these two files yield three applets,
         // indexed 0 and 1 in the first and 0 in the second.
         File.WriteAllLines("/Windows/apmtest_power.cpl", new[] { "Питание", "Подсветка" });
         File.WriteAllLines("/Windows/apmtest_sound.cpl", new[] { "Звук" });
         try
         {
            using (Form1 form = New("-pos=1", "-dg=1"))
            {
               ListViewItem[] items = List(form).Items.Cast<ListViewItem>().ToArray();
               foreach (string name in new[] { "Питание", "Подсветка", "Звук" })
               {
                  // Every applet row carries the same second-column text, whichever file it came
                  // from.
                  Assert.Equal("2", items.Single(i => i.Text == name).SubItems[1].Text);
               }
               Tap(form, "Подсветка");
               Assert.Equal("ctlpnl.exe", Get<TextBox>(form, "textBoxLaunchPath").Text);
               Assert.Equal("apmtest_power.cpl,1", Get<TextBox>(form, "textBoxLaunchParms").Text);
               Assert.True(Get<MenuItem>(form, "menuItem1").Enabled);
            }
         }
         finally
         {
            File.Delete("/Windows/apmtest_power.cpl");
            File.Delete("/Windows/apmtest_sound.cpl");
         }
      }

      [Fact]
      public void UtilsListsTheUtilsFolderBesideTheProgramsFolder()
      {
         // Parent of AppDir plus utils: with AppDir at /x/bin, the file is /x/utils/apmtest.dat.
         string file = Path.Combine(Path.GetDirectoryName(AppDir), "utils", "apmtest.dat");
         Directory.CreateDirectory(Path.GetDirectoryName(file));
         File.WriteAllText(file, "");
         try
         {
            using (Form1 form = New("-pos=1", "-dg=2"))
            {
               // Listed without the .dat extension.
               Assert.Contains("apmtest", Names(form));
               ComboBox filter = Get<ComboBox>(form, "comboBoxFilter");
               Assert.Equal("*.*", filter.Text);
               Assert.True(filter.Enabled);
            }
         }
         finally
         {
            File.Delete(file);
         }
      }

      [Fact]
      public void NewFilterListsTheCurrentFolderAgain()
      {
         File.WriteAllText("/Windows/apmtest.exe", "");
         try
         {
            using (Form1 form = New("-pos=1", "-dg=3"))
            {
               Tap(form, "Windows", 2);
               Assert.DoesNotContain("apmtest", Names(form));
               // Changing the filter refills the list for the folder already open: the ".." row
               // stays and the .exe now shows.
               Get<ComboBox>(form, "comboBoxFilter").SelectedIndex = 1;
               Assert.Contains("..", Names(form));
               Assert.Contains("apmtest", Names(form));
            }
         }
         finally
         {
            File.Delete("/Windows/apmtest.exe");
         }
      }

      [Fact]
      public void ChoosingAFileFillsTheFieldsAndLnkLocksThem()
      {
         File.WriteAllText("/Windows/apmtest.exe", "");
         File.WriteAllText("/Windows/apmtest_link.lnk", "");
         // A link whose target is gone: its icon lookup fails.
         symlink("/Windows/apmtest_gone.exe", "/Windows/apmtest_gone.lnk");
         try
         {
            using (Form1 form = New("-pos=1", "-dg=3"))
            {
               Tap(form, "Windows", 2);
               Get<ComboBox>(form, "comboBoxFilter").SelectedIndex = 5;
               TextBox path = Get<TextBox>(form, "textBoxLaunchPath");
               TextBox parms = Get<TextBox>(form, "textBoxLaunchParms");

               Tap(form, "apmtest_link");
               Assert.Equal("apmtest_link", Get<TextBox>(form, "textBoxName").Text);
               // The path keeps the full file path with its extension, while the name drops the
               // extension.
               Assert.Equal("/Windows/apmtest_link.lnk", path.Text);
               Assert.False(path.Enabled);
               // Both launch fields are locked while a .lnk is chosen.
               Assert.False(parms.Enabled);

               Tap(form, "apmtest");
               Assert.Equal("/Windows/apmtest.exe", path.Text);
               Assert.True(path.Enabled);
               Assert.True(parms.Enabled);
               // Choosing a non-link file unlocks the fields and clears the parameters.
               Assert.Equal("", parms.Text);

               Tap(form, "apmtest_gone");
               Assert.Equal("/Windows/apmtest_gone.lnk", path.Text);
               // Same reference: when the icon lookup fails, the form shows its own default bitmap
               // object.
               Assert.Same(Get<Bitmap>(form, "bmDefImg"), Get<PictureBox>(form, "pictureBox").Image);
            }
         }
         finally
         {
            File.Delete("/Windows/apmtest.exe");
            File.Delete("/Windows/apmtest_link.lnk");
            File.Delete("/Windows/apmtest_gone.lnk");
         }
      }

      [Fact]
      public void ManualEntryThenOkStoresIconAndRegistryValues()
      {
         string icon = Path.Combine(AppDir, "i7.bmp");
         try
         {
            // No using block: pressing OK is expected to dispose the form, which is checked below.
            Form1 form = New("-pos=7", "-dg=4", "-key=AppManagerTest");
            // With -dg=4 the list is expected to be disabled, leaving only manual entry.
            Assert.False(List(form).Enabled);
            TextBox name = Get<TextBox>(form, "textBoxName");
            Assert.True(name.Enabled);
            Assert.Equal("", name.Text);
            name.Text = "Блокнот";
            Get<TextBox>(form, "textBoxLaunchPath").Text = "\\Windows\\notes.exe";
            Get<TextBox>(form, "textBoxLaunchParms").Text = "-new";
            Get<MenuItem>(form, "menuItem1").PerformClick();

            Assert.True(form.IsDisposed);
            Assert.True(File.Exists(icon));
            // The values sit under the key named by -key, in a subkey named after -pos.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\SELVILINApplicationManager\AppManagerTest\Items\7"))
            {
               Assert.Equal("Блокнот", key.GetValue("Name"));
               Assert.Equal("\\Windows\\notes.exe", key.GetValue("LaunchPath"));
               Assert.Equal("-new", key.GetValue("LaunchParms"));
               // Image holds the -pos number, matching the i7.bmp file name.
               Assert.Equal("7", key.GetValue("Image"));
            }
         }
         finally
         {
            File.Delete(icon);
            // false: no exception when the key was never created.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\SELVILINApplicationManager\AppManagerTest", false);
         }
      }

      [Fact]
      public void CancelClosesAndStoresNothing()
      {
         // Relies on the AppManagerTest key being absent at the start; the OK test removes it in
         // its finally block, and tests never overlap because parallel runs are off.
         Form1 form = New("-pos=8", "-dg=4", "-key=AppManagerTest");
         Get<MenuItem>(form, "menuItem2").PerformClick();
         Assert.True(form.IsDisposed);
         Assert.False(File.Exists(Path.Combine(AppDir, "i8.bmp")));
         Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\SELVILINApplicationManager\AppManagerTest"));
      }
   }
}
