/*
 * Kinds of template token; Code is 0, so it is the default.
 */
namespace TemplateEngine
{
    public enum TokenType
    {
        Code = 0,
        Eval = 1,
        Text = 2,
    }
}
