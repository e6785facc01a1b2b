/*
 * Receives a signal with a file name and an optional form id, date and number.
 */
using System;

namespace Obtato.Elvevio.Presentation
{
    public interface ISignalActionManager
    {
        void OnSignal(
             Guid? formId,
             DateTime? formDate,
             int? formNo,
             string yhlFileName);
    }
}
