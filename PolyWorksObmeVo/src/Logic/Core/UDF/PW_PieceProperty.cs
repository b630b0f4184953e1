/*
 * Evaluates a property of a piece or piece template for a worksheet formula whose four arguments
 * are workspace, project, piece and property. GetValueFunc resolves the workspace, project and
 * piece through the Inspector client in that order, stores each resolved id and name in Context,
 * and reads the property from the piece object itself. The listing methods and ToStringUseNames
 * reuse Context, so their output depends on the last evaluation. ReplaceInput produces a copy that
 * points at another piece.
 */
using LanroVel.Inspector;
using PWInspector.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PolyWorksObmeVo.Polyworks;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    /// <summary>
    /// Retrieves a property from a Piece
    /// </summary>
    public class PW_PieceProperty : PWFormula
    {
        public string WorkspaceParam { get; set; }
        public string ProjectParam { get; set; }
        public string PieceParam { get; set; }
        public string PropertyParam { get; set; }

        public PW_PieceProperty(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);

            // Arguments are read by position, so callers must pass them in workspace, project,
            // piece, property order.
            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PieceParam = prms[2].ToString();
            PropertyParam = prms[3].ToString();

            Context = new Context()
            {
                WorkspaceIdOrName = WorkspaceParam,
                ProjectIdOrName = ProjectParam,
                PieceIdOrName = PieceParam
            };
        }

        public override async Task<object> GetValueFunc()
        {
            return await GetValueFunc(Client);
        }

        /// <summary>
        /// Passes the piece's Id, so the rebuilt formula refers to that piece by id, not by name.
        /// </summary>
        public override IFormula ReplaceInput(PieceBase changePiece, object[] newParams)
        {
            return ReplaceInput(changePiece.Id, newParams);
        }

        /// <summary>
        /// newParams is used only when its count equals that of Params; slot 2 is then replaced.
        /// Example: {"W","P","A","Volume"} with pieceParam "B" becomes {"W","P","B","Volume"}.
        /// </summary>
        public override IFormula ReplaceInput(string pieceParam, object[] newParams)
        {
            object[] _prms = new object[Params.Count()];
            if (newParams != null && newParams.Count() == Params.Count())
            {
                newParams.CopyTo(_prms, 0);
            }
            else
            {
                Params.CopyTo(_prms, 0);
            }

            _prms[2] = pieceParam;

            return new PW_PieceProperty(Client, _prms);
        }

        /// <summary>
        /// Creates the formula string that represents this function
        /// </summary>
        public override string ToString()
        {
            return ToString(WorkspaceParam, ProjectParam, PieceParam, PropertyParam);
        }

        /// <summary>
        /// Creates the formula string from the UDF params
        /// </summary>
        public new static string ToString(string workspace, string project, string piece, string property)
        {
            object[] parms = { workspace, project, piece, property };
            return PWFormula.ToString(GetName(), parms);
        }

        public static string ToStringMacroIfError(string workspace, string project, string piece, string property, object onErrorValue = null)
        {
            return IFErrorMacro.AddIfErrorFormula(ToString(workspace, project, piece, property), onErrorValue);
        }

        public override async Task<object> GetValueFunc(IInspectorClient client)
        {
            // Each lookup uses the objects resolved before it: the project is found within the
            // workspace, and the piece within both. If a lookup throws, the later Context fields
            // are left unset.
            Workspace ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;

            Project p = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = p.Id;
            Context.ProjectName = p.Name;

            PieceBase c = await client.GetPieceBaseAsync(ws, p, PieceParam);

            // The name defaults to an empty string for piece types other than Piece and
            // PieceTemplate, and that empty value is what Context keeps.
            string pieceName = string.Empty;
            if (c is Piece)
            {
                pieceName = (c as Piece).PieceName;
            }
            else if (c is PieceTemplate)
            {
                pieceName = (c as PieceTemplate).Name;
            }
            Context.Piece = c.Id;
            Context.PieceName = pieceName;

            object obj = null;
            // An unknown property raises NotFoundException instead of returning a value.
            if (!UDFProperty.HasValue(PropertyParam, c, out obj))
            {
                throw new Polyworks.NotFoundException();
            }

            return obj;
        }


        /// <summary>
        /// Built from Context alone, so the entries reflect the most recent GetValueFunc run.
        /// </summary>
        public override List<string> GetParamsAsNames()
        {
            List<string> names = new List<string>()
            {
                Context.WorkspaceName,
                Context.ProjectName,
                Context.PieceName,
                PropertyParam
            };

            return names;
        }

        public override List<string> GetParmsAsIDs()
        {
            List<string> names = new List<string>()
            {
                Context.Workspace,
                Context.Project,
                Context.Piece,
                PropertyParam
            };

            return names;
        }

        /// <summary>
        /// When names match IDs, it will always prefer the Name
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            // Falls back to the raw argument only when the resolved name is null, not when it is
            // empty.
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;

            List<string> names = new List<string>()
            {
                w, p, s, PropertyParam
            };

            return names;
        }


        public override string ToStringUseNames()
        {
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;

            return ToString(w, p, s, PropertyParam);

        }

        public static string GetName()
        {
            return "PW_PieceProperty";
        }

    }
}
