/*
 * Exposes screen restore, a modal-state query, opening a form-edit workspace by form id with
 * optional date and number, and restoring enterprise data from a file.
 */
using System;

namespace Obtato.Elvevio.Presentation
{
    public interface IMediatorMessageManager
    {
        void RestoreScreen();

        bool GetModalState();

        void AddFormEditWorkspace(
            Guid formId,
            DateTime? formDate,
            int? formNo);

        void RestoreEnterpriseData(
            string fileName);
    }
}
