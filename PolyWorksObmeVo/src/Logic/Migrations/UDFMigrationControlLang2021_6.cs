/*
 * Rewrites a control-property formula so that its control parameter holds the control's internal
 * value instead of another reference to it. Migrate wraps MigrateIfNeeded, which returns null when
 * no change is needed, and that null becomes a result with WasMigrated false and no formula. To
 * find the internal value, the control is looked up through the client by resolving the workspace,
 * project, piece and measurement object in turn from the formula's own parameters, then fetching
 * the dimension.
 */
using ExcelDna.Integration;
using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Logic.Core.UDF;
using PolyWorksObmeVo.Polyworks;
using System.Threading.Tasks;
using System;

namespace PolyWorksObmeVo.Logic.Migrations
{
    public class UDFMigrationControlLang2021_6 : IUDFMigrationControlLang2021_6
    {
        private FormulaUtil FormulaUtil { get; set; }
        public UDFMigrationControlLang2021_6()
        {
            FormulaUtil = new FormulaUtil();
        }
        /// <summary>
        /// The result always comes back non-null: either unmigrated with a null Formula, or
        /// migrated with the new formula.
        /// </summary>
        public async Task<MigrationControlPropRes> Migrate(PW_ControlPropertyFromObject udf,
        IInspectorClient client)
        {
            MigrationControlPropRes res = new MigrationControlPropRes();
            res.WasMigrated = false;
            res.Formula = null;
            var migrated = await MigrateIfNeeded(udf, client);
            if (migrated == null) return res;
            res.WasMigrated = true;
            res.Formula = migrated;
            return res;
        }
        private async Task<PW_ControlPropertyFromObject> MigrateIfNeeded(
            PW_ControlPropertyFromObject udf, IInspectorClient client)
        {
            if (FormulaUtil.ParamIsId(udf.ControlParam)) return null; // ID detected instead.
            var controlUdf = udf;
            var control = await getControlFromClient(controlUdf, client);
            // If the parameter already equals the internal value, nothing changes. Otherwise the
            // parameters are copied with the control replaced, and a new formula is built on the
            // same client.
            if (control.ControlInternal == controlUdf.ControlParam) return null;
            object[] newParams = controlUdf.ReplaceControlParam(control.ControlInternal);
            PW_ControlPropertyFromObject newFormula = new PW_ControlPropertyFromObject(client, newParams);
            return newFormula;
        }
        /// <summary>
        /// Only the final lookup is wrapped: a failure fetching the dimension becomes
        /// ControlNotFound, carrying the original message and the control parameter, while failures
        /// resolving the workspace, project, piece or object propagate unchanged.
        /// </summary>
        private async Task<LanroVel.Inspector.Dimension> getControlFromClient(
            PW_ControlPropertyFromObject udf, IInspectorClient client)
        {
            var workspace = await client.GetWorkspaceAsync(udf.WorkspaceParam);
            var project = await client.GetProjectAsync(workspace, udf.ProjectParam);
            var piece = await client.GetPieceBaseAsync(workspace, project, udf.PieceParam);
            var measurementObj = await client.GetMeasurementObjectAsync(workspace,
                project, piece, udf.ObjectParam);
            try
            {
                var dim = await client.GetMeasurementObjectDimensionAsync(
                workspace, project, piece, measurementObj, udf.ControlParam);
                return dim;
            }
            catch (Exception e)
            {
                var exception = new ControlNotFound(e.Message);
                exception.ControlNameOrId = udf.ControlParam;
                throw exception;
            }
            
        }
    }
    public class MigrationControlPropRes
    {
        public bool WasMigrated {get;set;}
        public PW_ControlPropertyFromObject Formula {get;set;}
    }
}
