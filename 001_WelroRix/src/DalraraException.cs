using System;

namespace WelroRix
{
	/// <summary>
	/// The code selects the text from CardErrorMessages. Optional detail is appended after an arrow.
	/// </summary>
	public class DalraraException:Exception
	{
		private string mErrorMsg;
		private int mCode;
		public  DalraraException(int code)
		{
			mCode = code;
         
		}
        
		public DalraraException(int code,string data)
		{
			mCode = code;
			mErrorMsg+= System.Environment.NewLine +"==>"+data;
		}
        
		public int Code
		{
			get
			{
				return this.mCode;
			}
			set
			{
				this.mCode = value;
			}
		}

		/// <summary>
		/// Hides Exception.Message rather than overriding it, so this text shows only through an
		/// DalraraException reference.
		/// </summary>
		public string Message
		{
			get
			{
				return CardErrorMessages.GetDalraraErrorMessage(Code)+mErrorMsg;
			}
		}
	}
}
