/*
 * Typed ListClass of DLPackage that DbPackages reads into and saves from.
 */
namespace Elm.DataLayer
{
    public class DLPackageList : ListClass<DLPackage>
    {
        public DLPackageList()
        {
        }
    }
}
