/*
 * Stock entry for one branch, quantity kept as text and decimal.
 */
using System;

namespace TALRONOR.F2000.Connectors
{
    public class Branch
    {
        public String Code, Name, Quantity, Status;
        public decimal QuantityDec;
    }

  
}
