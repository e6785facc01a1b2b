using System;

namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// A customer of the customer file; the form editor copies it into a form's customer fields.
    /// </summary>
    [Serializable]
    public class Customer
    {
        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public string Zip { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Tel { get; set; }

        public string Fax { get; set; }

        public string Department { get; set; }

        public string Position { get; set; }

        public string ContactPerson { get; set; }

        public string Title { get; set; }
    }
}
