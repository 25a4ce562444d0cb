using System;

namespace BrateBex.Game.Drariria.CommGame2Drariria
{
	/// <summary>
	/// 데이터 컨버터.
	/// </summary>
    public class Converter
    {
		/// <summary>
		/// ulong 포멧으로 변경된 날짜를 DateTime으로 변경
		/// </summary>
		public static System.DateTime GetDateTime(ulong datetime)
		{
			System.DateTime retVal;

			// A field outside DateTime's range, such as a zero value where month and day are 0,
			// yields the default DateTime instead of throwing.
			try
			{
				int year = (int)((datetime >> 48) & 0xFFFF);
				int month = (int)((datetime >> 40) & 0xFF);
				int day = (int)((datetime >> 32) & 0xFF);
				int hour = (int)((datetime >> 16) & 0xFFFF);
				int minute = (int)((datetime >> 8) & 0xFF);
				int second = (int)(datetime & 0xFF);
				retVal = new DateTime(year, month, day, hour, minute, second);
			}
			catch (System.Exception)
			{
				//  예외상황발생시 빈값을 리턴한다.
				retVal = new System.DateTime();
			}

			return retVal;
		}
    }
}
