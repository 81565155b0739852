/*
 * A Windows Mobile form that picks what one launcher slot starts and stores it: a shortcut or file
 * from a folder tree, a control panel applet, or a manually typed entry. The constructor reads the
 * slot (-pos), icon size, starting source (-dg) and registry key from the command line, then sizes
 * the image lists and picks the source, whose handler fills the list view. Each list item carries
 * its kind in sub-item 1 ("0" folder, "1" file, "2" applet) and its path or applet text in
 * sub-item 2, and the selection handler reads both back. Ok saves the image as a bitmap and the
 * name, path and parameters under a registry subkey.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.WindowsMobile.Forms;
using AppletEngine;

namespace AppManager
{
   /// <summary>
   /// Summary description for Form1.
   /// </summary>
   public class Form1 : System.Windows.Forms.Form
   {
      #region Members

      /// <summary>
      /// Built once in LoadApplets; its libraries are listed again each time the settings source is
      /// chosen.
      /// </summary>
      private AppletEngine.AppletEngine _appletEngine;
      private System.Collections.ArrayList _appletLibraries;

      private string strStartAppDir;
      /// <summary>
      /// Root of the current browse: LoadAppsLinks gives every other folder a ".." entry but not
      /// this one.
      /// </summary>
      private string strNavStartDir;
      /// <summary>
      /// Folder last listed; empty until the first listing, and then used by the filter combo to
      /// reload it.
      /// </summary>
      private string strNavCurDir;
      private string strAppDir;
      /// <summary>
      /// Slot id from -pos=, used both in the bitmap file name and as the registry subkey name.
      /// </summary>
      private string strPos;
      private int iPW;
      private int iPH;
      private int ilvPW;
      private int ilvPH;

      /// <summary>
      /// Icon size that counts as "small": 16, or 32 on wide screens. When the slot size equals it,
      /// small shell icons and applet images are used.
      /// </summary>
      private int ismlconstPW;
      private int ismlconstPH;

      private int iDG;
      private Bitmap bmDefImg;
      /// <summary>
      /// Guard against re-entry: the selection handler clears selections itself, which raises the
      /// event again, and list reloads set it so filter changes don't reload twice.
      /// </summary>
      private bool bLockUpdateList;
      /// <summary>
      /// With iLastFolderSelectedID, makes a folder open only on a second tap on the same item.
      /// </summary>
      private bool bFolderGoto;
      private int iLastFolderSelectedID;
      private string strRegKey;

      #endregion
      
      #region Designer generated code

      private System.ComponentModel.IContainer components;
      private MainMenu mainMenu1;
      private MenuItem menuItem1;
      private MenuItem menuItem2;
      private Panel panel;
      private ListView listViewApps;
      private ImageList imageListApps;
      private Label label1;
      private PictureBox pictureBox;
      private TextBox textBoxLaunchParms;
      private TextBox textBoxName;
      private TextBox textBoxLaunchPath;
      private ImageList imageListAppsTmp;

      /// <summary>
      /// Layout passed to SHGetFileInfo; the two strings are fixed buffers of 260 and 80 characters
      /// inside the structure.
      /// </summary>
      public struct SHFILEINFO 
      { 
         public IntPtr hIcon; 
         public IntPtr iIcon;
         public uint dwAttributes;        
         [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 260)]
         public string szDisplayName; 
         [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 80)]
         public string szTypeName;
      };

      private class Win32 
      {         
        [DllImport("coredll.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
                                                uint dwFileAttributes,
                                                ref SHFILEINFO psfi,
                                                uint cbSizeFileInfo,
                                                uint uFlags);

        [DllImport("coredll.dll")]
        public extern static int DestroyIcon(IntPtr hIcon);
          
        public const uint SHGFI_ICON              = 0x000000100;     // получить значок
        public const uint SHGFI_LARGEICON         = 0x000000000;     // большой значок
        public const uint SHGFI_SMALLICON         = 0x000000001;     // маленький значок
      }

      public static Icon GetSmallIcon(string fileName)  { return GetIcon(fileName, Win32.SHGFI_SMALLICON);}

      public static Icon GetLargeIcon(string fileName)  { return GetIcon(fileName, Win32.SHGFI_LARGEICON);}

      /// <summary>
      /// Returns null when the shell gives no icon handle. Otherwise the icon is cloned so the
      /// shell's handle can be destroyed before returning.
      /// </summary>
      private static Icon GetIcon(string fileName, uint flags)
      {
        SHFILEINFO shInfo = new SHFILEINFO();

        Win32.SHGetFileInfo(fileName, 0, ref shInfo, (uint)Marshal.SizeOf(shInfo),
           Win32.SHGFI_ICON | flags);

        // A failed lookup leaves no handle, and gives no icon.
        if (shInfo.hIcon==IntPtr.Zero)
        {
           return null;
        }

        Icon icon = (Icon)Icon.FromHandle(shInfo.hIcon).Clone();

        Win32.DestroyIcon(shInfo.hIcon);
         
        return icon;
     }
       
      #endregion
      private Label label2;
      private ComboBox comboBoxFolders;
      private ComboBox comboBoxFilter;
      private ImageList imageList1;
      private PictureBox pictureBox1;

      #region Construct

      /// <summary>
      /// Expects arguments like "-pos=3 -pw=32 -ph=32 -dg=0 -key=Today"; unknown ones are ignored
      /// and a non-numeric size or group number makes Convert.ToInt32 throw.
      /// </summary>
      public Form1(string[] args)
      {
         InitializeComponent();
         // Runs after InitializeComponent, since it passes this.Handle to the applet engine.
         LoadApplets();

         strAppDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().
            GetModules()[0].FullyQualifiedName);

         strStartAppDir=Environment.GetFolderPath(Environment.SpecialFolder.Programs);
         // Where the host names no Programs folder, the device's own is taken, in the form that
         // DirectoryInfo.FullName gives back, so that ".." leads back to the same string.
         if (strStartAppDir.Length==0)
         {
            strStartAppDir=new DirectoryInfo("\\Windows\\Start Menu\\Programs").FullName;
         }
            
         menuItem1.Enabled=false;

         bFolderGoto=false;

         iPW = 32; iPH = 32;
         iDG = 0;
         strRegKey = "Today";
         strNavCurDir = "";
         bLockUpdateList=true;
         iLastFolderSelectedID=-1;
         
         // With no arguments only a message is shown; Ok stays disabled, but the form still opens
         // with default sizes.
         if (args.Length==0)
         {
            MessageBox.Show("Неправильные параметры командной строки");
            menuItem1.Enabled=false;
         }
         else
         {
            for (int i = 0; i < args.Length; i++)
            {
               if (args[i].IndexOf("-pos=")==0)
               {
                  strPos = args[i].Substring(5);
               }
               else if(args[i].IndexOf("-pw=")==0)
               {
                  iPW = Convert.ToInt32(args[i].Substring(4));
               }
               else if(args[i].IndexOf("-ph=")==0)
               {
                  iPH = Convert.ToInt32(args[i].Substring(4));
               }
               else if(args[i].IndexOf("-dg=")==0)
               {
                  iDG = Convert.ToInt32(args[i].Substring(4));
               }
               else if(args[i].IndexOf("-key=")==0)
               {
                  strRegKey = args[i].Substring(5);
               }
            }
         }

         // Height is capped at 66, and any width above 66 becomes 68, in line with the 68 by 66
         // size the designer gives pictureBox.
         if (iPH>66)
         {
            iPH = 66;
         }

         if (iPW>66)
         {
            iPW = 68;
         }


         // On 480 or 640 pixel wide screens every size doubles, so "-pw=32" gives a 64 pixel image
         // and the small size becomes 32 instead of 16.
         if (Screen.PrimaryScreen.Bounds.Width==480 || Screen.PrimaryScreen.Bounds.Width==640)
         {
            this.iPW *= 2;
            this.iPH *= 2;
            ilvPW = this.iPW;
            ilvPH = this.iPH;
            this.ismlconstPW = 32;
            this.ismlconstPH = 32;
         }
         else
         {
            ilvPW = this.iPW;
            ilvPH = this.iPH;
            this.ismlconstPW = 16;
            this.ismlconstPH = 16;
         }

         pictureBox.Width = this.iPW;
         pictureBox.Height = this.iPH;

         pictureBox1.Width = this.iPW;
         pictureBox1.Height = this.iPH;

         // When the slot uses the small size, imageList1 is made twice as large; DisplayApplets
         // passes small applet images through it before they reach imageListApps.
         if (iPW==ismlconstPW && iPH==ismlconstPH)
         {
            imageList1.ImageSize = new Size(ilvPW*2,ilvPH*2);
         }
         else
         {
            imageList1.ImageSize = new Size(ilvPW,ilvPH);
         }
         
         imageListApps.ImageSize = new Size(ilvPW,ilvPH);
         imageListAppsTmp.ImageSize = new Size(ilvPW,ilvPH);

         pictureBox.Enabled = false;
         textBoxName.Enabled=false;
         textBoxLaunchParms.Enabled=false;
         textBoxLaunchPath.Enabled=false;
        
         bmDefImg = new Bitmap(Path.Combine(strAppDir,"defbtn.bmp"));
         this.pictureBox.Image = bmDefImg;

         // Setting the source raises comboBoxFolders_SelectedIndexChanged, which fills the list
         // and finally clears bLockUpdateList, the first point at which taps in the list are acted
         // on.
         comboBoxFolders.SelectedIndex = iDG;
         

      }
      private void LoadApplets()
      {
         _appletEngine = new AppletEngine.AppletEngine();
         // Libraries are searched for only under \Windows.
         FileInfo[] fInfos = _appletEngine.FindAppletLibraries("\\Windows");
         _appletLibraries = _appletEngine.CreateApplets(fInfos, this.Handle);
      }

      /// <summary>
      /// Lists applets from every loaded library as kind "2"; an applet without the image needed
      /// for the current size is left out.
      /// </summary>
      private void DisplayApplets()
      {
         label2.Visible = true;
         Application.DoEvents();
         this.listViewApps.BeginUpdate();
         this.listViewApps.Clear();
         imageListApps.Images.Clear();

         foreach (AppletLibrary library in _appletLibraries)
         {
            foreach (Applet applet in library.Applets)
            {
               ListViewItem Item = new ListViewItem();
               Item.Text = applet.Name;
               Item.Tag = applet;
               Item.ImageIndex = -1;
               // The small image goes through imageList1 and the hidden pictureBox1, and is then
               // added to imageListApps at its size. imageList1 is emptied each time, so index 0
               // is always the image just added.
               if (iPH==ismlconstPH && iPW==ismlconstPW)
               {
                  if (applet.SmallImage!=null)
                  {
                     imageList1.Images.Add(applet.SmallImage);
                     pictureBox1.Image = imageList1.Images[0];
                     imageList1.Images.Clear();
                     Item.ImageIndex = imageListApps.Images.Count;
                     imageListApps.Images.Add(pictureBox1.Image);
                  }
               }
               else
               {
                  if (applet.LargeImage!=null)
                  {
                     Item.ImageIndex = imageListApps.Images.Count;
                     imageListApps.Images.Add(applet.LargeImage);
                  }
               }

               if (Item.ImageIndex>=0)
               {
                  
                  Item.SubItems.Add("2");
                  Item.SubItems.Add(applet.ToString());

                  listViewApps.Items.Add(Item);
               }
            }
         }
         this.listViewApps.EndUpdate();

         label2.Visible = false;

      }

      /// <summary>
      /// Rebuilds the list for one folder: a ".." entry unless this is the browse root, then
      /// subfolders (kind "0"), then files matching the filter (kind "1"). Every entry stores its
      /// full path in sub-item 2.
      /// </summary>
      private void LoadAppsLinks(string path)
      {

         // A new listing makes any earlier first tap on a folder void, because indexes now point
         // to other items.
         bFolderGoto=false;
         iLastFolderSelectedID=-1;

         // The filter text is a pattern such as "*.lnk" or "*.*", handed straight to GetFiles.
         string cFilter = comboBoxFilter.Items[comboBoxFilter.SelectedIndex].ToString();

         label2.Visible = true;
         Application.DoEvents();
         strNavCurDir = path;
         this.listViewApps.BeginUpdate();
         this.listViewApps.Clear();
         imageListApps.Images.Clear();

         

         if (path!=this.strNavStartDir)
         {
            ListViewItem Link = new ListViewItem("..");
            // The parent is everything before the last separator, for example "\Windows\Start
            // Menu" becomes "\Windows". A top-level folder gives an empty string and falls back to
            // the start folder.
            string ParentPath = path.Substring(0,path.LastIndexOf(Path.DirectorySeparatorChar));

            if (ParentPath.Length==0)
            {
               ParentPath = this.strNavStartDir;
            }
            Icon icon;
            if (iPH==ismlconstPH && iPW==ismlconstPW)
            {
               icon = Form1.GetSmallIcon(ParentPath);
            }
            else
            {
               icon = Form1.GetLargeIcon(ParentPath);
            }

            if (icon!=null)
            {
               imageListApps.Images.Add(icon);
               icon.Dispose();
               Link.ImageIndex = imageListApps.Images.Count-1;
            }
            else
            {
               Link.ImageIndex = -1;
            }
            Link.SubItems.Add("0");
            Link.SubItems.Add(ParentPath);
            listViewApps.Items.Add(Link);
         }

         DirectoryInfo dir = new DirectoryInfo(path);
         DirectoryInfo[] NavFolders = dir.GetDirectories();

         foreach (DirectoryInfo folder in NavFolders)
         {
            ListViewItem Link = new ListViewItem(folder.Name);
            Icon icon;
            if (iPH==ismlconstPH && iPW==ismlconstPW)
            {
               icon = Form1.GetSmallIcon(folder.FullName);
            }
            else
            {
               icon = Form1.GetLargeIcon(folder.FullName);
            }

            if (icon!=null)
            {
               imageListApps.Images.Add(icon);
               icon.Dispose();
               Link.ImageIndex = imageListApps.Images.Count-1;
            }
            else
            {
               Link.ImageIndex = -1;
            }
            Link.SubItems.Add("0");
            Link.SubItems.Add(folder.FullName);
            listViewApps.Items.Add(Link);
         }

         FileInfo[] NavLinks = dir.GetFiles(cFilter);

         foreach (FileInfo link in NavLinks)
         {
            // The folder's own icon.lnk is not offered.
            if (link.Name!="icon.lnk")
            {
               // The extension is dropped from the shown name, so "Notes.lnk" shows as "Notes"; a
               // name whose only dot is its first character stays whole.
               int dotPos = link.Name.LastIndexOf(".");
               ListViewItem Link = new ListViewItem(dotPos>0 ? link.Name.Substring(0,dotPos) : link.Name);
               Icon icon = null;
               // A failed icon lookup leaves the file in the list without an image.
               try
               {
                  if (iPH==ismlconstPH && iPW==ismlconstPW)
                  {
                     icon = Form1.GetSmallIcon(link.FullName);
                  }
                  else
                  {
                     icon = Form1.GetLargeIcon(link.FullName);
                  }
               }
               catch{}

               if (icon!=null)
               {
                  imageListApps.Images.Add(icon);
                  icon.Dispose();
                  Link.ImageIndex = imageListApps.Images.Count-1;
               }
               else
               {
                  Link.ImageIndex = -1;
               }

               Link.SubItems.Add("1");
               Link.SubItems.Add(link.FullName);
               listViewApps.Items.Add(Link);
            }
         }
         this.listViewApps.EndUpdate();

         label2.Visible = false;
      }
                  
      #endregion

      #region OK
      /// <summary>
      /// Saves to "i&lt;pos&gt;.bmp" in the program folder and to the Items subkey named by the
      /// slot, under the -key group. The parameters box is emptied first when disabled, so
      /// placeholder text is never stored for a shortcut.
      /// </summary>
      private void menuItem1_Click(object sender, EventArgs e)
      {
         label1.Visible = true;
         Application.DoEvents();
         if (textBoxLaunchParms.Enabled==false)
         {
            textBoxLaunchParms.Text="";
         }
         pictureBox.Image.Save(Path.Combine(strAppDir,"i"+strPos+".bmp"),System.Drawing.Imaging.ImageFormat.Bmp);
         RegistryKey regKey=Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"SOFTWARE\SELVILINApplicationManager\"+strRegKey+@"\Items\"+strPos);
         regKey.SetValue("Name",textBoxName.Text);
         regKey.SetValue("LaunchPath",textBoxLaunchPath.Text);
         regKey.SetValue("LaunchParms",textBoxLaunchParms.Text);
         regKey.SetValue("Image",strPos);
         regKey.Flush();
         regKey.Close();
         this.Close();
      }
      #endregion

      #region Cancel
      private void menuItem2_Click(object sender, EventArgs e)
      {
         this.Close();
      }
      #endregion

      #region listViewApps_SelectedIndexChanged

      /// <summary>
      /// Selections are never kept: every selected item is deselected and only the last index is
      /// acted on. Those deselections raise this event again, and the lock sends them to the
      /// else-branch.
      /// </summary>
      private void listViewApps_SelectedIndexChanged(object sender, EventArgs e)
      {
         if (bLockUpdateList==false)
         {
            bLockUpdateList=true;
            if (listViewApps.SelectedIndices.Count==0)
            {
               bFolderGoto=false;
               iLastFolderSelectedID=-1;
               menuItem1.Enabled = false;
               pictureBox.Enabled=false;
               textBoxName.Enabled=false;
               textBoxLaunchParms.Enabled=false;
               textBoxLaunchPath.Enabled=false;

               this.pictureBox.Image = bmDefImg;
               textBoxName.Text="... название ...";
               textBoxLaunchParms.Text="... параметры запуска ...";
               textBoxLaunchPath.Text="... путь запуска ...";
            }
            else
            {
               int lastIndex = -1;
               foreach(int index in listViewApps.SelectedIndices)
               {
                  lastIndex = index;
                  listViewApps.Items[lastIndex].Selected=false;
               }
               Application.DoEvents();

               if (lastIndex>=0)
               {
                  // A folder or ".." entry: the first tap remembers it, and a second tap on the
                  // same index opens it with LoadAppsLinks; a tap on another folder only moves the
                  // remembered index.
                  if (listViewApps.Items[lastIndex].SubItems[1].Text=="0")
                  {
                     menuItem1.Enabled = false;
                     if (bFolderGoto==false)
                     {
                        bFolderGoto=true;
                        iLastFolderSelectedID=lastIndex;
                     }
                     else
                     {
                        if (iLastFolderSelectedID==lastIndex) 
                        {
                           LoadAppsLinks(listViewApps.Items[lastIndex].SubItems[2].Text);
                        }
                        else
                        {
                           iLastFolderSelectedID = lastIndex;
                        }
                     }
            
                  }
                  else
                  {
                     bFolderGoto=false;
                     menuItem1.Enabled = true;
                     // A file whose icon lookup failed has no image, and shows the default one.
                     this.pictureBox.Image = listViewApps.Items[lastIndex].ImageIndex<0 ? bmDefImg :
                        this.imageListApps.Images[listViewApps.Items[lastIndex].ImageIndex];
                     textBoxName.Text=listViewApps.Items[lastIndex].Text;
                     textBoxLaunchPath.Text=listViewApps.Items[lastIndex].SubItems[2].Text;
                     pictureBox.Enabled=true;
                     textBoxName.Enabled=true;
                     // For a path containing ".lnk" the shortcut already holds its target and
                     // arguments, so path and parameters are locked. For any other file they can
                     // be edited and the parameters start empty.
                     if (listViewApps.Items[lastIndex].SubItems[2].Text.ToLower().LastIndexOf(".lnk")>0)
                     {
                        textBoxLaunchParms.Enabled=false;
                        textBoxLaunchPath.Enabled=false;
                     }
                     else
                     {
                        textBoxLaunchParms.Enabled=true;
                        textBoxLaunchPath.Enabled=true;
                        textBoxLaunchParms.Text="";
                     }

                     // Applets are started through ctlpnl.exe with the applet's text as
                     // parameters; this overrides the path set just above.
                     if (listViewApps.Items[lastIndex].SubItems[1].Text=="2")
                     {
                        this.textBoxLaunchPath.Text="ctlpnl.exe";
                        this.textBoxLaunchParms.Text=listViewApps.Items[lastIndex].SubItems[2].Text;
                     }
                  }
               }
            }

            bLockUpdateList=false;
         }
         else
         {
            foreach(int index in listViewApps.SelectedIndices)
            {
               listViewApps.Items[index].Selected=false;
            }
            Application.DoEvents();
         }
      }
      #endregion
      #region  pictureBox_Click

      /// <summary>
      /// The chosen picture passes through imageListAppsTmp, so what is shown and later saved has
      /// that list's size set in the constructor; the list is emptied so index 0 is always the new
      /// picture.
      /// </summary>
      private void pictureBox_Click(object sender, EventArgs e)
      {
         SelectPictureDialog pictureDialog = new SelectPictureDialog();
         if (DialogResult.OK==pictureDialog.ShowDialog()) 
         {
            Bitmap bmp = new Bitmap(pictureDialog.FileName);
            this.imageListAppsTmp.Images.Add(bmp);
            this.pictureBox.Image = imageListAppsTmp.Images[0];
            this.imageListAppsTmp.Images.Clear();
            bmp.Dispose();
         }
      }
      #endregion
      #region comboBoxFolders_SelectedIndexChanged

      /// <summary>
      /// Resets the edit fields, then loads the chosen source. The lock keeps the SelectedIndex
      /// changes made here on comboBoxFilter from reloading the list before the explicit load
      /// below.
      /// </summary>
      private void comboBoxFolders_SelectedIndexChanged(object sender, EventArgs e)
      {
         bLockUpdateList=true;
         this.strNavStartDir="\\";
         this.menuItem1.Enabled = false;
         this.pictureBox.Enabled=false;
         this.textBoxName.Enabled=false;
         this.textBoxLaunchParms.Enabled=false;
         this.textBoxLaunchPath.Enabled=false;

         this.pictureBox.Image = bmDefImg;
         this.textBoxName.Text="... название ...";
         this.textBoxLaunchParms.Text="... параметры запуска ...";
         this.textBoxLaunchPath.Text="... путь запуска ...";

         if (comboBoxFolders.SelectedIndex==0)
         {
            this.strNavStartDir=this.strStartAppDir;
            this.comboBoxFilter.SelectedIndex=0;
            this.comboBoxFilter.Enabled = false;
            this.listViewApps.Enabled=true;
            LoadAppsLinks(this.strNavStartDir);
         }
         else if (comboBoxFolders.SelectedIndex==1)
         {
            this.comboBoxFilter.SelectedIndex=0;
            this.comboBoxFilter.Enabled = false;
            this.listViewApps.Enabled=true;
            DisplayApplets();
         }
         else if (comboBoxFolders.SelectedIndex==2)
         {
            this.strNavStartDir=this.strAppDir.Substring(0,this.strAppDir.LastIndexOf(Path.DirectorySeparatorChar))+Path.DirectorySeparatorChar+"utils";
            this.comboBoxFilter.SelectedIndex=5;
            this.comboBoxFilter.Enabled = true;
            this.listViewApps.Enabled=true;
            LoadAppsLinks(this.strNavStartDir);
         }
         else if (comboBoxFolders.SelectedIndex==3)
         {
            this.strNavStartDir="\\";
            this.comboBoxFilter.SelectedIndex=0;
            this.comboBoxFilter.Enabled = true;
            this.listViewApps.Enabled=true;
            LoadAppsLinks(this.strNavStartDir);
         }
         else if (comboBoxFolders.SelectedIndex==4)
         {
            this.comboBoxFilter.Enabled = false;
            this.listViewApps.Enabled=false;
            this.menuItem1.Enabled = true;
            this.pictureBox.Enabled=true;
            this.textBoxName.Enabled=true;
            this.textBoxLaunchParms.Enabled=true;
            this.textBoxLaunchPath.Enabled=true;
            this.pictureBox.Image = bmDefImg;
            this.textBoxName.Text="";
            this.textBoxLaunchParms.Text="";
            this.textBoxLaunchPath.Text="";
         }

         bLockUpdateList=false;
      }
      #endregion
      #region comboBoxFilter_SelectedIndexChanged
      private void comboBoxFilter_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Reloads only once some folder has been listed and no reload is in progress.
         if (strNavCurDir.Length>0 && bLockUpdateList==false) LoadAppsLinks(strNavCurDir);
      }
      #endregion

      #region Windows Form Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }


      /// <summary>
      /// The order of items added to comboBoxFolders and comboBoxFilter fixes the indexes the
      /// handlers test: folder sources 0 to 4, and filter 0 for "*.lnk" and 5 for "*.*".
      /// </summary>
      private void InitializeComponent()
      {
         this.mainMenu1 = new System.Windows.Forms.MainMenu();
         this.menuItem1 = new System.Windows.Forms.MenuItem();
         this.menuItem2 = new System.Windows.Forms.MenuItem();
         this.panel = new System.Windows.Forms.Panel();
         this.label2 = new System.Windows.Forms.Label();
         this.comboBoxFilter = new System.Windows.Forms.ComboBox();
         this.label1 = new System.Windows.Forms.Label();
         this.comboBoxFolders = new System.Windows.Forms.ComboBox();
         this.textBoxLaunchPath = new System.Windows.Forms.TextBox();
         this.textBoxLaunchParms = new System.Windows.Forms.TextBox();
         this.textBoxName = new System.Windows.Forms.TextBox();
         this.pictureBox = new System.Windows.Forms.PictureBox();
         this.listViewApps = new System.Windows.Forms.ListView();
         this.imageListApps = new System.Windows.Forms.ImageList();
         this.imageListAppsTmp = new System.Windows.Forms.ImageList();
         this.imageList1 = new System.Windows.Forms.ImageList();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.panel.SuspendLayout();
         this.SuspendLayout();
         // 
         // mainMenu1
         // 
         this.mainMenu1.MenuItems.Add(this.menuItem1);
         this.mainMenu1.MenuItems.Add(this.menuItem2);
         // 
         // menuItem1
         // 
         this.menuItem1.Text = "Ok";
         this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
         // 
         // menuItem2
         // 
         this.menuItem2.Text = "Отмена";
         this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
         // 
         // panel
         // 
         this.panel.Controls.Add(this.label2);
         this.panel.Controls.Add(this.comboBoxFilter);
         this.panel.Controls.Add(this.label1);
         this.panel.Controls.Add(this.comboBoxFolders);
         this.panel.Controls.Add(this.textBoxLaunchPath);
         this.panel.Controls.Add(this.textBoxLaunchParms);
         this.panel.Controls.Add(this.textBoxName);
         this.panel.Controls.Add(this.pictureBox);
         this.panel.Controls.Add(this.listViewApps);
         this.panel.Controls.Add(this.pictureBox1);
         this.panel.Location = new System.Drawing.Point(0, 0);
         this.panel.Name = "panel";
         this.panel.Size = new System.Drawing.Size(240, 265);
         // 
         // label2
         // 
         this.label2.BackColor = System.Drawing.Color.Transparent;
         this.label2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
         this.label2.Location = new System.Drawing.Point(15, 102);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(211, 60);
         this.label2.Text = "Загрузка элементов... Ждите...";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.label2.Visible = false;
         // 
         // comboBoxFilter
         // 
         this.comboBoxFilter.Items.Add("*.lnk");
         this.comboBoxFilter.Items.Add("*.exe");
         this.comboBoxFilter.Items.Add("*.cpl");
         this.comboBoxFilter.Items.Add("*.dll");
         this.comboBoxFilter.Items.Add("*.mscr");
         this.comboBoxFilter.Items.Add("*.*");
         this.comboBoxFilter.Location = new System.Drawing.Point(150, 71);
         this.comboBoxFilter.Name = "comboBoxFilter";
         this.comboBoxFilter.Size = new System.Drawing.Size(87, 22);
         this.comboBoxFilter.TabIndex = 17;
         this.comboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilter_SelectedIndexChanged);
         // 
         // label1
         // 
         this.label1.BackColor = System.Drawing.Color.Transparent;
         this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
         this.label1.Location = new System.Drawing.Point(15, 202);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(211, 60);
         this.label1.Text = "Обновление вкладки... Ждите...";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         this.label1.Visible = false;
         // 
         // comboBoxFolders
         // 
         this.comboBoxFolders.Items.Add("Пуск -> Программы");
         this.comboBoxFolders.Items.Add("Пуск -> Настройки");
         this.comboBoxFolders.Items.Add("Скин -> Утилиты");
         this.comboBoxFolders.Items.Add("Все папки");
         this.comboBoxFolders.Items.Add("Ручной ввод");
         this.comboBoxFolders.Location = new System.Drawing.Point(3, 71);
         this.comboBoxFolders.Name = "comboBoxFolders";
         this.comboBoxFolders.Size = new System.Drawing.Size(145, 22);
         this.comboBoxFolders.TabIndex = 14;
         this.comboBoxFolders.SelectedIndexChanged += new System.EventHandler(this.comboBoxFolders_SelectedIndexChanged);
         // 
         // textBoxLaunchPath
         // 
         this.textBoxLaunchPath.Location = new System.Drawing.Point(73, 26);
         this.textBoxLaunchPath.Name = "textBoxLaunchPath";
         this.textBoxLaunchPath.Size = new System.Drawing.Size(164, 21);
         this.textBoxLaunchPath.TabIndex = 11;
         this.textBoxLaunchPath.Text = "... путь запуска ...";
         // 
         // textBoxLaunchParms
         // 
         this.textBoxLaunchParms.Location = new System.Drawing.Point(73, 48);
         this.textBoxLaunchParms.Name = "textBoxLaunchParms";
         this.textBoxLaunchParms.Size = new System.Drawing.Size(164, 21);
         this.textBoxLaunchParms.TabIndex = 10;
         this.textBoxLaunchParms.Text = "... параметры запуска ...";
         // 
         // textBoxName
         // 
         this.textBoxName.Location = new System.Drawing.Point(73, 4);
         this.textBoxName.Name = "textBoxName";
         this.textBoxName.Size = new System.Drawing.Size(164, 21);
         this.textBoxName.TabIndex = 9;
         this.textBoxName.Text = "... название ...";
         // 
         // pictureBox
         // 
         this.pictureBox.Location = new System.Drawing.Point(3, 3);
         this.pictureBox.Name = "pictureBox";
         this.pictureBox.Size = new System.Drawing.Size(68, 66);
         this.pictureBox.Click += new System.EventHandler(this.pictureBox_Click);
         // 
         // listViewApps
         // 
         this.listViewApps.LargeImageList = this.imageListApps;
         this.listViewApps.Location = new System.Drawing.Point(0, 94);
         this.listViewApps.Name = "listViewApps";
         this.listViewApps.Size = new System.Drawing.Size(240, 168);
         this.listViewApps.TabIndex = 7;
         this.listViewApps.SelectedIndexChanged += new System.EventHandler(this.listViewApps_SelectedIndexChanged);
         // 
         // imageListApps
         // 
         this.imageListApps.ImageSize = new System.Drawing.Size(32, 32);
         // 
         // imageListAppsTmp
         // 
         this.imageListAppsTmp.ImageSize = new System.Drawing.Size(16, 16);
         // 
         // imageList1
         // 
         this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
         // 
         // pictureBox1
         // 
         this.pictureBox1.Location = new System.Drawing.Point(6, 7);
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.Size = new System.Drawing.Size(100, 50);
         this.pictureBox1.Visible = false;
         // 
         // Form1
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.AutoScroll = true;
         this.ClientSize = new System.Drawing.Size(240, 268);
         this.Controls.Add(this.panel);
         this.Menu = this.mainMenu1;
         this.Name = "Form1";
         this.Text = "Менеджер ярлыков";
         this.panel.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion
   }
}
