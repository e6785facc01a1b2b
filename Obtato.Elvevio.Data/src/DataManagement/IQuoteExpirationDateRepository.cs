/*
 * A distinct GeneralInput repository type that adds no members of its own.
 */
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Data.DataManagement
{
    public interface IQuoteExpirationDateRepository : IElvevioRepository<GeneralInput>
    {
    }
}
