// Stand-in for the receipt printer (a device): a slip sent to it is written to standard output.
using System;

public static class ReceiptPrinter
{
    public static void Print(string slip) => Console.WriteLine(slip);
}
