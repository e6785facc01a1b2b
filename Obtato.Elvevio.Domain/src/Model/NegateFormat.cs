/*
 * Ways to show negative numbers: a minus sign or brackets.
 */
namespace Obtato.Elvevio.Domain.Model {
    public enum NegateFormat {
        Minus, Bracket
    }

}
