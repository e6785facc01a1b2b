namespace Obtato.Seikyu.Model
{
    /// <summary>
    /// Marks the parts of a table (rows, columns, cells).
    /// </summary>
    public interface ITableComponent
    {
    }
}
