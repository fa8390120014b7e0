namespace DebugMonitor
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Splits the target text of ProjectForm ("folder\name.exe") into its folder and file name.
	/// </summary>
	public class EnvironmentForm : System.Windows.Forms.Form
	{
		static readonly char[] PathSeparator_imm	= { '\\', '/' };

#region フォルダ名の取出し
		/// <summary>
		/// The folder up to the last separator, always ending with a backslash: "C:\Work\a.exe"
		/// gives "C:\Work\". Text without a separator gives "".
		/// </summary>
		public string DirectoryExtracte(string stPath)
		{
			int iIndex					= stPath.LastIndexOfAny(PathSeparator_imm);
			if(iIndex < 0)
			{
				return "";
			}
			return stPath.Substring(0, iIndex) + "\\";
		}
#endregion

#region ファイル名の取出し
		/// <summary>
		/// The text after the last separator: "C:\Work\a.exe" gives "a.exe", "C:\Work\" gives "".
		/// </summary>
		public string FileNameExtracte(string stPath)
		{
			return stPath.Substring(stPath.LastIndexOfAny(PathSeparator_imm) + 1);
		}
#endregion
	}
}
