/*
 * STAND-IN for the product (sollerex2015.exe and the other editions' exe beside update2.exe).
 * Writes the arguments it was started with, one line, to product_args.txt beside itself, so a run
 * shows what the launcher passed. Built with: mcs -out:sollerex2015.exe stubs/Product.cs
 */
using System;
using System.IO;

class Product
{
    static void Main(string[] args)
    {
        string here = Path.GetDirectoryName(typeof(Product).Assembly.Location);
        File.AppendAllText(Path.Combine(here, "product_args.txt"), string.Join(" ", args) + "\n");
    }
}
