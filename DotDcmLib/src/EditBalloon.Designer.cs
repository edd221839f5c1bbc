using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace DotDcmLib
{
	public class EditBalloon : System.ComponentModel.Component
	{
		private System.ComponentModel.IContainer components;

		public EditBalloon(Control parent)
		{
			parent_ = parent;
			InitializeComponent();
		}

		#region [COMPONENT DESIGNER generated code]
		
		public EditBalloon(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		
		
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct EditBalloonTip
		{
			public int size;
			public string title;
			public string text;
			public int toolTipIcon;
		}
		
		public enum TooltipIcon
		{
			None = 0,
			Info = 1,
			Warning = 2,
			Error = 3
		}
		
		private string text_ = "Balloon Tooltip Control Display Message";
		
		public string Text
		{
			get { return text_; }
			set { text_ = value; }
		}
		
		private string title_ = "Balloon Tooltip Message";
		
		public string Title
		{
			get { return title_; }
			set { title_ = value; }
		}
		
		private const int EcmFirst = 0x1500;
		private const int EmShowBalloonTip = EcmFirst + 3;
		private readonly Control parent_;
		private TooltipIcon titleIcon_;
		
		public void Show()
		{
			EditBalloonTip nfo = new EditBalloonTip();
			nfo.size = Marshal.SizeOf(nfo);
			nfo.text = Text;
			nfo.title = Title;
			nfo.toolTipIcon = (int)TitleIcon;
			IntPtr mem = Marshal.AllocHGlobal(Marshal.SizeOf(nfo));
			Marshal.StructureToPtr(nfo, mem, false);
			NativeMethods.SendMessage(parent_.Handle, EmShowBalloonTip, 0, mem);
			Marshal.FreeHGlobal(mem);
		}
		
		public TooltipIcon TitleIcon
		{
			get { return titleIcon_; }
			set { titleIcon_ = value; }
		}
		
		private EditBalloon()
		{
		}

	}
}
