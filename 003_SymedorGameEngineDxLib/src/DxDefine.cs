namespace Symedor.GameEngine.DxLib
{
    /// <summary>
    /// DX Library constants, with the values of DxLibDLL.DX.
    /// </summary>
    public static class DxDefine
    {
        public const int FALSE = DxLibDLL.DX.FALSE;
        public const int DX_SCREEN_BACK = DxLibDLL.DX.DX_SCREEN_BACK;
        public const int DX_GRAPH_FILTER_GAUSS = DxLibDLL.DX.DX_GRAPH_FILTER_GAUSS;
        public const int DX_GRAPH_FILTER_MONO = DxLibDLL.DX.DX_GRAPH_FILTER_MONO;
    }
}
