/*
 * Payment status values Paid, UnPaid and NotIntended, numbered 0 to 2.
 */
namespace Obtato.Elvevio.Domain.Model
{
    public enum PaidState
    {
        Paid,
        UnPaid,
        NotIntended,
    }
}
