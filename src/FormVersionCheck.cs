using System;
using System.Reflection;
using System.Windows.Forms;

using MultiChannelAnemomaster.Properties;

namespace MultiChannelAnemomaster
{
	public partial class FormVersionCheck : Form
	{
        /// <summary>
        /// Appended after a space to the version label text.
        /// </summary>
        string Revision = "";


        public FormVersionCheck()
		{
			this.InitializeComponent();
            this.Icon = Resources.MultiAnemo;

        }

		private void OkButton_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		private void FormVersionCheck_Load(object sender, EventArgs e)
		{
			this.labelProductName.Text = Resources.AppTitle;
            this.labelVersion.Text = String.Format("Ver.{0}",this.AssemblyVersion)+" "+Revision;
			this.labelCopyright.Text = this.AssemblyCopyright;
            this.textBoxDescription.Text = Resources.WarningMsg;
		}

		#region アセンブリ属性アクセサ

		public string AssemblyTitle
		{
			get
			{
				// 属性のリストから AssemblyTitle を取得
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes( typeof( AssemblyTitleAttribute ), false );
				if ( 0 < attributes.Length )
				{
					AssemblyTitleAttribute titleAttribute = ( AssemblyTitleAttribute )attributes[ 0 ];
					// An empty title is treated like a missing one, so the fallback below is used.
					if ( "" != titleAttribute.Title )
					{
						return titleAttribute.Title;
					}
				}
				// CodeBase is a URI-style path; only its file name without extension is kept.
				return System.IO.Path.GetFileNameWithoutExtension( Assembly.GetExecutingAssembly().CodeBase );
			}
		}

		public string AssemblyVersion
		{
			get
			{
				return Assembly.GetExecutingAssembly().GetName().Version.ToString();
			}
		}

		public string AssemblyDescription
		{
			get
			{
				// 属性のリストから AssemblyDescription を取得
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes( typeof( AssemblyDescriptionAttribute ), false );
				if ( attributes.Length == 0 )
				{
					return "";
				}
				return ( ( AssemblyDescriptionAttribute )attributes[ 0 ] ).Description;
			}
		}

		public string AssemblyProduct
		{
			get
			{
				// 属性のリストから AssemblyProduct を取得
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes( typeof( AssemblyProductAttribute ), false );
				if ( attributes.Length == 0 )
				{
					return "";
				}
				return ( ( AssemblyProductAttribute )attributes[ 0 ] ).Product;
			}
		}

		public string AssemblyCopyright
		{
			get
			{
				// 属性のリストから AssemblyCopyright を取得
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes( typeof( AssemblyCopyrightAttribute ), false );
				if ( attributes.Length == 0 )
				{
					return "";
				}
				return ( ( AssemblyCopyrightAttribute )attributes[ 0 ] ).Copyright;
			}
		}

		public string AssemblyCompany
		{
			get
			{
				// 属性のリストから AssemblyCompany を取得
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes( typeof( AssemblyCompanyAttribute ), false );
				if ( attributes.Length == 0 )
				{
					return "";
				}
				return ( ( AssemblyCompanyAttribute )attributes[ 0 ] ).Company;
			}
		}
		#endregion
	}
}
