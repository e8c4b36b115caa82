namespace EMC.Api.Base.Models
{
    /// <summary>
    /// One formalized section of a record: the id and name of a known element and its text.
    /// </summary>
    public class EMCElement
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
