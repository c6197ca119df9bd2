/*
 * Gives ControlVmsCommand its own names for the McLineupType family codes. Each constant equals
 * the value GlobalStatus.connected_monitor holds for that family, so the two compare directly.
 */
namespace BvmAutoWhiteBalanceTool
{
    public partial class ControlVmsCommand
    {
        // 接続モニタのコード(GlobalStatus.connected_monitor)
        public const int LMD_MODEL_CODE = McLineupType.LMDa;
        public const int PVMA_MODEL_CODE = McLineupType.PVM_A;
        public const int BVMX_MODEL_CODE = McLineupType.BVMx;
        public const int PVMX_MODEL_CODE = McLineupType.PVMx;
        public const int BVMHX_MODEL_CODE = McLineupType.BVM_HX;
        public const int PVMXXX00_MODEL_CODE = McLineupType.PVM_HX_xxx00;
        public const int BVMHXXX10_MODEL_CODE = McLineupType.BVM_HX_xxx10;
    }
}
