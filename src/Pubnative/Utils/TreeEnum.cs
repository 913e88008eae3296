/*
 * Xcode source-tree bases that a file path can be resolved against.
 */
namespace Pubnative.Utils
{
    public enum TreeEnum
    {
        ABSOLUTE,
        GROUP,
        BUILT_PRODUCTS_DIR,
        DEVELOPER_DIR,
        SDKROOT,
        SOURCE_ROOT
    }
}
