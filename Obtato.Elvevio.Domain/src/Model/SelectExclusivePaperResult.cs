/*
 * Three-way answer when choosing exclusive paper: Cancel, Yes or No.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum SelectExclusivePaperResult
    {
        Cancel,
        Yes,
        No
    }
}
