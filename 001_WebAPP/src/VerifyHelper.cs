/*
 * Accepts a fax number of six to twenty digits, optionally followed by a comma and one to eight
 * extension digits, and rejects full-width characters.
 */
using System;
using System.Text.RegularExpressions;

public class VerifyHelper
{
	public VerifyHelper()
	{
	}

    public static bool IsFax(string text)
    {
        if (text.Length <= 0)
            return false;
        else
        {
            // For example, "12345678,99" matches, while "12345" fails for too few digits.
            Regex reg = new Regex(@"^(\d{6,20})(($)|(,\d{1,8}$))$");

            if (reg.Match(text).Success)
            {
                char[] calist = text.ToCharArray();
                for (int i = 0; i < calist.Length; i++)
                {
                    // Regex \d also matches full-width digits, which pass the pattern and are
                    // rejected here by their code range.
                    if (calist[i] > Convert.ToChar(0xff00)
                        && calist[i] < Convert.ToChar(0xff5F))
                        return false;
                }
            }
            else
                return false;
        }
        return true;
    }
    

}
