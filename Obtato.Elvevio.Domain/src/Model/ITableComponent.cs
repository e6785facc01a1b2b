namespace Obtato.Elvevio.Domain.Model
{
    /// <summary>
    /// A part of a table panel (row, column or cell); the editor holds each part's model through it.
    /// </summary>
    public interface ITableComponent
    {
    }
}
