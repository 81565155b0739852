// Stand-in for Microsoft.WindowsMobile.Forms.SelectPictureDialog, the Windows Mobile SDK's picture
// picker: ShowDialog() and FileName, handed on to Windows Forms' OpenFileDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
   public class SelectPictureDialog
   {
      private OpenFileDialog dialog = new OpenFileDialog();

      public SelectPictureDialog()
      {
         dialog.Filter = "Pictures|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
      }

      public string FileName { get { return dialog.FileName; } }

      public DialogResult ShowDialog()
      {
         return dialog.ShowDialog();
      }
   }
}
