/*
 * Implementers receive button clicks by button name and numeric id.
 */
using System;
public interface OnButtonClickListener
{
    void OnButtonClick(String buttonName,int buttonId);
}
