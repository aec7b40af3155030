/*
 * Each tick shows the drawn number with a trailing "!" on clients and gives the forms its
 * factorial, found by multiplying 1 through n in UInt64, as the password.
 */
using System;

public class AutoRunFactorialNumber : AutoRunSimpleNumber
{
    protected override void RunNumber()
    {
        int number = this.GetNumber();

        this.SetNumber($"{number}!");
        this.SetPassword(Factorial(number).ToString());
    }



    private UInt64 Factorial(int number)
    {
        UInt64 n = Convert.ToUInt64(number);

        UInt64 res = 1;

        // Calculating factorial 
        for (UInt64 i = 1; i <= n; i++) {
            res = res * i;
        }

        return res;
    }





}
