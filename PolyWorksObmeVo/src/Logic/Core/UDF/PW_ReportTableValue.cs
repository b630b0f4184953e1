/*
 * Evaluates one cell of an Inspector report table for a worksheet formula with six arguments:
 * workspace, project, piece, table, column index and row index. GetValueFunc resolves the
 * workspace, project, piece and table in turn, recording each id and name in Context. It then
 * checks the indices against the table content and returns the cell as a number when
 * ReportTableParser can parse it, otherwise as text. The listing methods and ToStringUseNames read
 * Context, and ReplaceInput rebuilds the formula for another piece, keeping the indices unless new
 * parameters replace them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PolyWorksObmeVo.Polyworks;
using LanroVel.Inspector;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class PW_ReportTableValue : PWFormula
    {
        public string WorkspaceParam { get; set; }
        public string ProjectParam { get; set; }
        public string PieceParam { get; set; }
        public string TableParam { get; set; }
        public int ColIndexParam { get; set; }
        public int RowIndexParam { get; set; }
        public PW_ReportTableValue(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);

            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PieceParam = prms[2].ToString();
            TableParam = prms[3].ToString();
            // The indices are parsed from their text, so both ints and numeric strings such as "2"
            // work, while text that int.Parse rejects throws FormatException here.
            ColIndexParam = int.Parse(prms[4].ToString());
            RowIndexParam = int.Parse(prms[5].ToString());

            Context = new PWInspector.Common.Models.Context()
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

        public override IFormula ReplaceInput(PieceBase changePiece, object[] newParams)
        {
            return ReplaceInput(changePiece.Id, newParams);
        }

        /// <summary>
        /// Same copy rule as the other formulas: newParams must have six entries to be used,
        /// otherwise Params is copied, and slot 2 then becomes the piece.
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

            return new PW_ReportTableValue(Client, _prms);
        }

        /// <summary>
        /// Creates the formula string that represents this function
        /// </summary>
        public override string ToString()
        {
            // The indices are rendered back as text, because the static ToString takes only
            // strings.
            return ToString(WorkspaceParam, ProjectParam, PieceParam, TableParam, ColIndexParam.ToString(), RowIndexParam.ToString());
        }

        /// <summary>
        /// Creates the formula string from the UDF params
        /// </summary>
        public new static string ToString(string workspace, string project, string piece, string table, string indexCol, string indexRow)
        {
            object[] parms = { workspace, project, piece, table, indexCol, indexRow };
            return PWFormula.ToString(GetName(), parms);
        }

        public static string ToStringMacroIfError(string workspace, string project, string piece, string table, string indexCol, string indexRow, object onErrorValue = null)
        {

            // Only a string on-error value is parsed. When ReportTableParser accepts it, the
            // resulting double replaces it, so the fallback is passed on as a number rather than
            // text; other values pass through unchanged.
            object onError = onErrorValue;
            double res = 0d;
            if (onErrorValue is string && ReportTableParser.TryParse(onErrorValue.ToString(), out res))
            {
                onError = res;
            }

            return IFErrorMacro.AddIfErrorFormula(ToString(workspace, project, piece, table, indexCol, indexRow), onError);
        }

        /// <summary>
        /// Gets the value of the table cell that represents this function
        /// </summary>
        public override async Task<object> GetValueFunc(IInspectorClient client)
        {
            Workspace ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;

            Project p = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = p.Id;
            Context.ProjectName = p.Name;

            PieceBase c = await client.GetPieceBaseAsync(ws, p, PieceParam);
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

            ReportItemTable rt = await client.GetReportTableAsync(ws, p, c, TableParam);
            Context.ReportItemTable = rt.Id;
            Context.ReportItemTableName = rt.Name;

            // Content is indexed as rows, then cells. The empty checks run first so that
            // Content[0] can be indexed, and the column bound comes from the first row only.
            // Example: with 3 rows of 4 cells, columns 0 to 3 and rows 0 to 2 are valid, and
            // column 4 or row 3 raises NotFoundException.
            if (rt.Content.Count == 0)
                throw new Polyworks.NotFoundException("Not found");

            if (rt.Content[0].Count == 0)
                throw new Polyworks.NotFoundException("Not found");

            if (ColIndexParam < 0 || ColIndexParam >= rt.Content[0].Count)
                throw new Polyworks.NotFoundException("Not found");

            if (RowIndexParam < 0 || RowIndexParam >= rt.Content.Count)
                throw new Polyworks.NotFoundException("Not found");

            // Returns a double or a string value
            object value = null;
            double numValueCast = 0D;
            string strValue = rt.Content[RowIndexParam][ColIndexParam];
            // Whether the parse succeeds decides the type Excel receives: the double on success,
            // the original cell text otherwise.
            if (ReportTableParser.TryParse(strValue, out numValueCast))
            {
                value = numValueCast;
            }
            else
            {
                value = strValue;
            }
            return value;
        }

        /// <summary>
        /// When names match IDs, it will always prefer the Name
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            // The fallback to the raw argument also covers the table name, and it applies only
            // when the resolved name is null.
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;
            string t = Context.ReportItemTableName ?? TableParam;

            List<string> names = new List<string>()
            {
                w, p, s, t, ColIndexParam.ToString(), RowIndexParam.ToString()
            };

            return names;
        }

        /// <summary>
        /// Built from Context only, so the names are unset until GetValueFunc has resolved them;
        /// the indices are always present.
        /// </summary>
        public override List<string> GetParamsAsNames()
        {
            List<string> names = new List<string>()
            {
                Context.WorkspaceName,
                Context.ProjectName,
                Context.PieceName,
                Context.ReportItemTableName,
                ColIndexParam.ToString(),
                RowIndexParam.ToString()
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
                Context.ReportItemTable,
                ColIndexParam.ToString(),
                RowIndexParam.ToString()
            };

            return names;
        }

        public override string ToStringUseNames()
        {
            // Same fallback as GetParamsPreferingNames, rendered as formula text with the indices
            // as strings.
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;
            string t = Context.ReportItemTableName ?? TableParam;

            return ToString(w, p, s, t, ColIndexParam.ToString(), RowIndexParam.ToString());

        }



        public static string GetName()
        {
            return "PW_ReportTableValue";
        }


    }
}
