/*
 * Returns the Caps Lock state to AjaxPro callers as an int, 1 when on and 0 when off.
 */
using AjaxPro;
using Microsoft.VisualBasic.Devices;


public class KeyboardAjax
{
    public KeyboardAjax()
    {
    }


    [AjaxMethod()]
    public int GetCapsLock()
    {

        Keyboard kb = new Keyboard();
        int i = 0;
        if (kb.CapsLock)
        {
            i = 1;
        }
        else
        {
            i = 0;
        }
        return i;
    }
}
