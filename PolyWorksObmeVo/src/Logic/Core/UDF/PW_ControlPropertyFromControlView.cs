/*
 * Worksheet formula that reads one property of a dimension in a control view. GetValueFunc
 * resolves the parameters step by step through workspace, project, piece, control view and
 * control, writing each resolved ID and name into Context. The ID, name and name-preferring
 * accessors read that Context back, so they reflect only what the last evaluation resolved.
 * ReplaceInput builds a new formula for a different piece and leaves this one unchanged.
 */
using LanroVel.Inspector;
using PolyWorksObmeVo.Polyworks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class PW_ControlPropertyFromControlView : PWFormula
    {
        public string WorkspaceParam { get; set; }

        public string ProjectParam { get; set; }

        public string PieceParam { get; set; }

        public string ControlViewParam { get; set; }

        public string ControlParam { get; set; }

        public string PropertyParam { get; set; }

        /// <summary>
        /// Expects at least six parameters, in the order workspace, project, piece, control view,
        /// control, property; nulls become empty strings first. Context starts out holding only the
        /// raw identifiers.
        /// </summary>
        public PW_ControlPropertyFromControlView(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);
            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PieceParam = prms[2].ToString();           
            ControlViewParam = prms[3].ToString();
            ControlParam = prms[4].ToString();
            PropertyParam = prms[5].ToString();
            Context = new PWInspector.Common.Models.Context
            {
                WorkspaceIdOrName = WorkspaceParam,
                ProjectIdOrName = ProjectParam,
                PieceIdOrName = PieceParam
            };

        }

        public async override Task<object> GetValueFunc()
        {
            return await GetValueFunc(Client);
        }

        /// <summary>
        /// Each lookup depends on the previous one's result, so the steps must stay in this order.
        /// If a step throws, Context keeps the values filled in before it. A piece that is neither
        /// a Piece nor a PieceTemplate gets an empty name.
        /// </summary>
        public async override Task<object> GetValueFunc(IInspectorClient client)
        {
            var ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;
            var p = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = p.Id;
            Context.ProjectName = p.Name;
            var piece = await client.GetPieceBaseAsync(ws, p, PieceParam);

            var pieceName = string.Empty;
            if (piece is Piece) { pieceName = ((Piece)piece).PieceName; }
            else if (piece is PieceTemplate) { pieceName = ((PieceTemplate)piece).Name; }
            Context.Piece = piece.Id;
            Context.PieceName = pieceName;

            var cv = await client.GetControlViewAsync(ws, p, piece, ControlViewParam);
            Context.ControlView = cv.Id;
            Context.ControlViewName = cv.Name;

            var control = await client.GetControlViewDimensionAsync(ws, p, piece, cv, ControlParam);
            // A missing dimension and a missing property both surface as NotFoundException. A
            // wrapping filter such as IntegrityFilter turns that exception into the value passed
            // to its integrity check.
            if (control == null) { throw new NotFoundException("Not found"); }
            Context.Control = control.Id;
            Context.ControlName = control.Id;

            object value = null;
            if (!UDFProperty.HasValue(PropertyParam, control, out value)) { throw new NotFoundException(); }
            return value;
        }

        public override IFormula ReplaceInput(PieceBase changePiece, object[] newParams = null)
        {
            return ReplaceInput(changePiece.Id, newParams);
        }

        /// <summary>
        /// newParams is used only when its length matches Params; otherwise the current parameters
        /// are copied. Slot 2, the piece, is then overwritten. For example, {ws,p,"A",cv,c,pr} with
        /// "B" gives a new formula for piece "B".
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
            return new PW_ControlPropertyFromControlView(Client, currentprms);
        }
        
        public override string ToString()
        {
            return ToString(WorkspaceParam, ProjectParam, PieceParam, ControlViewParam, ControlParam, PropertyParam);
        }

        public static string ToString(string workspace, string project, string piece, string controlview, string control, string property)
        {
            var prms = new object[] { workspace, project, piece, controlview, control, property };
            return ToString(GetName(), prms);
        }

        /// <summary>
        /// No exception is passed to IFErrorMacro here, because this static form builds text
        /// without evaluating anything.
        /// </summary>
        public static string ToStringMacroIfError(string workspace, string project, string piece, string controlview, string control, string property, object onErrorValue = null)
        {               
            return IFErrorMacro.AddIfErrorFormula(ToString(workspace, project, piece, controlview, control, property), onErrorValue, null);
        }

        public static string GetName()
        {
            return "PW_ControlPropertyFromControlView";
        }

        /// <summary>
        /// Lists the Context names in parameter order, with the property last. Each entry is
        /// whatever the last GetValueFunc stored.
        /// </summary>
        public override List<string> GetParamsAsNames()
        {
            return new List<string>() { 
                Context.WorkspaceName,
                Context.ProjectName,
                Context.PieceName,
                Context.ControlViewName,
                Context.ControlName,
                PropertyParam             
            };
        }

        public override List<string> GetParmsAsIDs()
        {
            return new List<string>() { 
                Context.Workspace,
                Context.Project,
                Context.Piece,
                Context.ControlView,
                Context.Control,
                PropertyParam             
            };
        }

        /// <summary>
        /// Uses the raw parameter in each slot where Context has no name, so the list holds usable
        /// text even before the first evaluation.
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            var ws = Context.WorkspaceName ?? WorkspaceParam;
            var project = Context.ProjectName ?? ProjectParam;
            var piece = Context.PieceName ?? PieceParam;
            var cv = Context.ControlViewName ?? ControlViewParam;
            var control = Context.ControlName ?? ControlParam;
            return new List<string>() { ws, project, piece, cv, control,PropertyParam            };
        }

        /// <summary>
        /// Uses the same per-slot fallback as GetParamsPreferingNames, rendered as formula text.
        /// </summary>
        public override string ToStringUseNames()
        {
            var ws = Context.WorkspaceName ?? WorkspaceParam;
            var project = Context.ProjectName ?? ProjectParam;
            var piece = Context.PieceName ?? PieceParam;
            var cv = Context.ControlViewName ?? ControlViewParam;
            var control = Context.ControlName ?? ControlParam;
            var pr = PropertyParam;
            return ToString(ws, project, piece, cv, control, pr);
        }
    }
}
