using System;
using System.Globalization;
using UnityEngine;

public class ApplicationManager : Singleton<ApplicationManager>
{
    private static readonly string[] UnitSuffixes = { "", "K", "M", "B", "T" };

    private IDialog mDialog;

    public void SetDialog(IDialog dialog)
    {
        mDialog = dialog;
    }

    public void UnSetDialog(IDialog dialog)
    {
        if (mDialog == dialog)
        {
            mDialog = null;
        }
    }

    private void Update()
    {
        // The back key closes the open dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && mDialog != null)
        {
            mDialog.DisableHud();
        }
    }

    // Formats an amount of value x 1000^unit: the value, with up to two decimals when asked, then the
    // unit's suffix ("", K, M, B, T, then aa, ab, ...).
    public string AppendFromUnit(double value, int unit, bool decimals)
    {
        string number = decimals ? value.ToString("0.##", CultureInfo.InvariantCulture) : Math.Floor(value).ToString(CultureInfo.InvariantCulture);
        if (unit < UnitSuffixes.Length)
        {
            return number + UnitSuffixes[unit];
        }
        int pair = unit - UnitSuffixes.Length;
        return number + (char)('a' + pair / 26) + (char)('a' + pair % 26);
    }
}
