/*
 * Worksheet formula that reads one property of a dimension attached to a measurement object.
 * GetValueFunc walks workspace, project, piece, measurement object and dimension, storing each
 * resolved ID and name in Context. The ID and name accessors and ToStringUseNames read that
 * Context afterwards. The Replace methods copy the parameter array and overwrite one slot. They
 * then either build a new formula or return the array, leaving this instance unchanged.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class PW_ControlPropertyFromObject : PWFormula
    {
        public string WorkspaceParam { get; set; }

        public string ProjectParam { get; set; }

        public string PieceParam { get; set; }

        public string ObjectParam { get; set; }

        public string ControlParam { get; set; }

        public string PropertyParam { get; set; }

        /// <summary>
        /// Parameter order is workspace, project, piece, object, control, property. At least six
        /// entries are read, and nulls become empty strings first.
        /// </summary>
        public PW_ControlPropertyFromObject(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);
            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PieceParam = prms[2].ToString();
            ObjectParam = prms[3].ToString();
            ControlParam = prms[4].ToString();
            PropertyParam = prms[5].ToString();
            Context = new PWInspector.Common.Models.Context
            {
                WorkspaceIdOrName = WorkspaceParam,
                ProjectIdOrName = ProjectParam,
                PieceIdOrName = PieceParam
            };
        }


        public static string GetName()
        {
            return "PW_ControlPropertyFromObject";
        }

        public async override Task<object> GetValueFunc()
        {
            return await GetValueFunc(Client);
        }

        /// <summary>
        /// The lookups are chained, each using the previous result, so their order matters. A throw
        /// partway through leaves the earlier Context fields set. The measurement object is
        /// recorded as Context.Feature and FeatureName. Piece names come from Piece.PieceName or
        /// PieceTemplate.Name, and are empty otherwise.
        /// </summary>
        public async override Task<object> GetValueFunc(IInspectorClient client)
        {
            var ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;
            var project = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = project.Id;
            Context.ProjectName = project.Name;
            var piece = await client.GetPieceBaseAsync(ws, project, PieceParam);

            var pieceName = string.Empty;
            if (piece is Piece) { pieceName = ((Piece)piece).PieceName; }
            else if (piece is PieceTemplate) { pieceName = ((PieceTemplate)piece).Name; }
            Context.Piece = piece.Id;
            Context.PieceName = pieceName;

            var meas = await client.GetMeasurementObjectAsync(ws, project, piece, ObjectParam);
            Context.Feature = meas.Id;
            Context.FeatureName = meas.Name;

            Dimension control = await client.GetMeasurementObjectDimensionAsync(ws, project, piece, meas, ControlParam);
            if (control == null) { throw new NotFoundException("Not found"); }
            Context.Control = control.Id;
            // The control name comes from the dimension's preferred name, and GetParamsAsNames and
            // ToStringUseNames later show it.
            Context.ControlName = control.GetPreferredControlName();

            object value = null;
            // A missing property is reported as NotFoundException, the same way as a missing
            // dimension above.
            if (!UDFProperty.HasValue(PropertyParam, control, out value)) { throw new NotFoundException(); }                       
            return value;
        }

        public override IFormula ReplaceInput(PieceBase changePiece, object[] newParams = null)
        {
            return ReplaceInput(changePiece.Id, newParams);
        }

        /// <summary>
        /// newParams is used only when its length equals Params, then slot 2, the piece, is
        /// replaced. For example, {ws,p,"A",obj,c,pr} with "B" gives a new formula for piece "B".
        /// </summary>
        public override IFormula ReplaceInput(string pieceParam, object[] newParams = null)
        {
            var currentprms = new object[Params.Count()];
            if (newParams != null && newParams.Count() == Params.Count())
            {
                newParams.CopyTo(currentprms, 0);
            }
            else
            {
                Params.CopyTo(currentprms, 0);
            }
            currentprms[2] = pieceParam;
            return new PW_ControlPropertyFromObject(Client, currentprms);
        }

        /// <summary>
        /// Returns a copy of Params with slot 4, the control, replaced. For example,
        /// {ws,p,pc,obj,"C1",pr} with "C2" gives {ws,p,pc,obj,"C2",pr}. Params itself is untouched,
        /// and no formula is built.
        /// </summary>
        public object[] ReplaceControlParam(string control)
        {
            var currentprms = new object[Params.Count()];
            Params.CopyTo(currentprms, 0);
            currentprms[4] = control;
            return currentprms;
        }

        /// <summary>
        /// Builds a new formula for another control. newParams supplies the starting values only
        /// when its length matches Params.
        /// </summary>
        public IFormula ReplaceControlInput(string control, object[] newParams = null)
        {
            var currentprms = new object[Params.Count()];
            if (newParams != null && newParams.Count() == Params.Count())
            {
                newParams.CopyTo(currentprms, 0);
            }
            else
            {
                Params.CopyTo(currentprms, 0);
            }
            currentprms[4] = control;
            return new PW_ControlPropertyFromObject(Client, currentprms);
        }

        public override string ToString()
        {
            return ToString(WorkspaceParam, ProjectParam, PieceParam, ObjectParam, ControlParam, PropertyParam);
        }

        /// <summary>
        /// All six arguments are strings, so each one appears quoted, as in
        /// =PW_ControlPropertyFromObject("ws","p",...).
        /// </summary>
        public static string ToString(string workspaceParam, string projectParam, string pieceParam, string objectParam, string controlParam, string propertyParam)
        {
            var prms = new object[] { workspaceParam, projectParam, pieceParam, objectParam, controlParam, propertyParam };
            return ToString(GetName(), prms);
        }

        /// <summary>
        /// No exception is passed to IFErrorMacro, since nothing has been evaluated.
        /// </summary>
        public static string ToStringMacroIfError(string workspaceParam, string projectParam, string pieceParam, string objectParam, string controlParam, string propertyParam, object onerrorValue = null)
        {                         
            return IFErrorMacro.AddIfErrorFormula(ToString(workspaceParam, projectParam, pieceParam, objectParam, controlParam, propertyParam), onerrorValue, null);
        }

        public override List<string> GetParamsAsNames()
        {
            return new List<string>() { 
                Context.WorkspaceName,
                Context.ProjectName,
                Context.PieceName,
                Context.FeatureName,
                Context.ControlName,
                PropertyParam             
            };
        }

        /// <summary>
        /// The IDs come from Context, so before a successful lookup they hold whatever Context
        /// already had; the property stays as given.
        /// </summary>
        public override List<string> GetParmsAsIDs()
        {
            return new List<string>() { 
                Context.Workspace,
                Context.Project,
                Context.Piece,
                Context.Feature,
                Context.Control,
                PropertyParam             
            };
        }

        /// <summary>
        /// Each slot uses the resolved name where Context has one and the raw parameter otherwise.
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            var ws = Context.WorkspaceName ?? WorkspaceParam;
            var project = Context.ProjectName ?? ProjectParam;
            var piece = Context.PieceName ?? PieceParam;
            var feature = Context.FeatureName ?? ObjectParam;
            var control = Context.ControlName ?? ControlParam;
            return new List<string>() { ws, project, piece, feature, control, PropertyParam };
        }

        public override string ToStringUseNames()
        {
            var ws = Context.WorkspaceName ?? WorkspaceParam;
            var project = Context.ProjectName ?? ProjectParam;
            var piece = Context.PieceName ?? PieceParam;
            var feature = Context.FeatureName ?? ObjectParam;
            var control = Context.ControlName ?? ControlParam;         
            return ToString(ws, project, piece, feature, control, PropertyParam);
        }

    }
}
