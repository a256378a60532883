/*
 * Returns the system number from a new dalveNo01, passing year and connection text unchanged.
 */
using dalveNo.DAT;

namespace dalveNo.Biz
{
	public class dalveNoBase01
	{
		public int getSystemNo(int tmpDefault_Year, string tmpConnectionTxt)
		{
			return new dalveNo01().getSystemNo(tmpDefault_Year, tmpConnectionTxt);
		}
		
	}
}
