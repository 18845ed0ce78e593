// Stand-in for the Deerchao collections library's Table<T>, which can't be had here. Its only
// user, IExportSerializer, is neither called nor implemented, so the type is bare.
namespace Deerchao.Collections
{
    public class Table<T>
    {
    }
}
