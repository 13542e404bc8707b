/*
 * Splits a comma-separated string and drops empty pieces, so "a,,b" gives two items.
 */
using System;

public class LeaveEventData
{
    public string[] commaStringToArray(string text)
    {
        return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
