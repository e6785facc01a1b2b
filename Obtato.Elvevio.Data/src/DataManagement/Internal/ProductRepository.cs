/*
 * Stores all Product entities in List\Products.dat under the current root. The path is rebuilt on
 * each access, so it follows CurrentRootPath, and all loading and saving comes from
 * OneFileRepository.
 */
namespace Obtato.Elvevio.Data.DataManagement.Internal
{
    using System.Collections.Generic;
    using System.IO;
    using Obtato.Elvevio.Domain;
    using Obtato.Elvevio.Domain.Model;
    using Obtato.Elvevio.Data.DataAccess.Linq;
    using Obtato.Elvevio.Data.DataAccess.Parser;
    using Obtato.Elvevio.Data.AOP;

    internal class ProductRepository : OneFileRepository<Product>, IProductRepository
    {
        protected override string FilePath
        {
            get { return Path.Combine(ElvevioEnvironment.CurrentRootPath, @"List\Products.dat"); }
        }
    }
}
