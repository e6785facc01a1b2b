/*
 * Delegate types for the edition-17 log calls: product types, three delegates, a key-value pair,
 * or no arguments.
 */
using System;

namespace Obtato.YmActivateProxy
{
    // Signatures of OperationLogger17's methods bound by OpeLogProxyManager17.
    public delegate void LogFunc1_17(uint? productType, uint productType2);
    public delegate void LogFunc2_17(Delegate getProductGrade, Delegate getActivateStatus, Delegate getCustomerNumber);
    public delegate void LogFunc3_17(string key, string value);
    public delegate void LogFunc7_17();
}
