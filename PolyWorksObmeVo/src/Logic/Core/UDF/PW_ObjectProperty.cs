/*
 * Evaluates a measurement-object property for a worksheet formula with five arguments, stored in
 * this order: workspace, project, piece, object and property. GetValueFunc resolves each level in
 * turn through the Inspector client, writes the resolved id and name of each into Context, and
 * then reads the property from the measurement object. The listing methods and ToStringUseNames
 * read that Context, so their output reflects the last evaluation. ReplaceInput rebuilds the
 * formula for another piece, and the static ToString helpers produce the formula text.
 */
using LanroVel.Inspector;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PolyWorksObmeVo.Polyworks;
using PWInspector.Common.Models;

namespace PolyWorksObmeVo.Logic.Core.UDF
{
    public class PW_ObjectProperty : PWFormula
    {
        public string WorkspaceParam { get; set; }
        public string ProjectParam { get; set; }
        public string PieceParam { get; set; }
        public string ObjectParam { get; set; }
        public string PropertyParam { get; set; }
        public PW_ObjectProperty(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);

            // Each argument is turned into text with ToString, so these fields hold strings even
            // when Excel passed numbers.
            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PieceParam = prms[2].ToString();
            ObjectParam = prms[3].ToString();
            PropertyParam = prms[4].ToString();

            // Context starts with only the raw id-or-name inputs; GetValueFunc fills in the
            // resolved ids and names.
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

        public override IFormula ReplaceInput(PieceBase changePiece, object[] newParams)
        {
            return ReplaceInput(changePiece.Id, newParams);
        }

        /// <summary>
        /// Starts from newParams only when it has exactly as many entries as Params, otherwise from
        /// the current Params, then overwrites slot 2 with the piece. Example: Params
        /// {"W","P","A","Obj","Dev"}, newParams null, pieceParam "B" gives
        /// {"W","P","B","Obj","Dev"}; a four-entry newParams would be ignored.
        /// </summary>
        public override IFormula ReplaceInput(string pieceParam, object[] newParams = null)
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

            return new PW_ObjectProperty(Client, _prms);
        }

        /// <summary>
        /// Creates the formula string that represents this function
        /// </summary>
        public override string ToString()
        {
            return ToString(WorkspaceParam, ProjectParam, PieceParam, ObjectParam, PropertyParam);
        }

        /// <summary>
        /// Creates the formula string from the UDF params
        /// </summary>
        public new static string ToString(string workspace, string project, string piece, string bject, string property)
        {
            object[] parms = { workspace, project, piece, bject, property };
            return PWFormula.ToString(GetName(), parms);
        }

        public static string ToStringMacroIfError(string workspace, string project, string piece, string bject, string property, object onErrorValue = null)
        {
            return IFErrorMacro.AddIfErrorFormula(ToString(workspace, project, piece, bject, property), onErrorValue);
        }

        public override async Task<object> GetValueFunc(IInspectorClient client)
        {
            Workspace ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;

            Project p = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = p.Id;
            Context.ProjectName = p.Name;

            // A piece can be a Piece or a PieceTemplate, and the two keep their names in different
            // properties; any other type leaves the name as an empty string.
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

            MeasurementObject mo = await client.GetMeasurementObjectAsync(ws, p, c, ObjectParam);
            Context.Feature = mo.Id;
            Context.FeatureName = mo.Name;

            object obj = null;
            // A property that UDFProperty.HasValue does not find on the object surfaces as
            // NotFoundException rather than as a returned value.
            if (!UDFProperty.HasValue(PropertyParam, mo, out obj))
            {
                throw new Polyworks.NotFoundException();
            }

            return obj;
        }

        /// <summary>
        /// Lists Context values only, so before GetValueFunc has run, the entries are whatever
        /// Context held after construction.
        /// </summary>
        public override List<string> GetParamsAsNames()
        {
            List<string> names = new List<string>()
            {
                Context.WorkspaceName,
                Context.ProjectName,
                Context.PieceName,
                Context.FeatureName,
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
                Context.Feature,
                PropertyParam
            };

            return names;
        }

        /// <summary>
        /// When names match IDs, it will always prefer the Name
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            // Falls back to the raw argument only when the resolved name is null; an empty piece
            // name from an unrecognized piece type is kept as it is.
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;
            string t = Context.FeatureName ?? ObjectParam;

            List<string> names = new List<string>()
            {
                w, p, s, t, PropertyParam
            };

            return names;
        }


        /// <summary>
        /// Same fallback as GetParamsPreferingNames, rendered as formula text, so ids typed in the
        /// formula come out as names once an evaluation has filled Context.
        /// </summary>
        public override string ToStringUseNames()
        {
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;
            string s = Context.PieceName ?? PieceParam;
            string t = Context.FeatureName ?? ObjectParam;

            return ToString(w, p, s, t, PropertyParam);
        }

        public static string GetName()
        {
            return "PW_ObjectProperty";
        }

    }
}
