/*
 * Evaluates a project property for a worksheet formula with three arguments: workspace, project
 * and property. GetValueFunc resolves the workspace and then the project within it, records their
 * ids and names in Context, and reads the property from the project object. Unlike the piece-level
 * formulas it has no piece argument, so ReplaceInput only rebuilds the formula from its
 * parameters.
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
    public class PW_ProjectProperty : PWFormula
    {
        /// <summary>
        /// These argument fields are private, so code outside the class reaches the values only
        /// through Params and the listing methods.
        /// </summary>
        private string WorkspaceParam { get; set; }
        private string ProjectParam { get; set; }
        private string PropertyParam { get; set; }

        public PW_ProjectProperty(IInspectorClient c, object[] prms) : base(c, GetName(), prms)
        {
            ValidateParams(prms);

            WorkspaceParam = prms[0].ToString();
            ProjectParam = prms[1].ToString();
            PropertyParam = prms[2].ToString();

            // Only the workspace and project inputs go into Context, because there is no piece
            // level.
            Context = new PWInspector.Common.Models.Context()
            {
                WorkspaceIdOrName = WorkspaceParam,
                ProjectIdOrName = ProjectParam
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
        /// With no piece slot, changePiece is not written anywhere. The result is a new instance
        /// over newParams when its length matches, otherwise over a copy of Params. Example: Params
        /// {"W","P","Name"} with newParams null yields an equal formula as a separate object.
        /// </summary>
        public override IFormula ReplaceInput(string changePiece, object[] newParams)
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

            return new PW_ProjectProperty(Client, _prms);
        }

        /// <summary>
        /// Creates the formula string that represents this function
        /// </summary>
        public override string ToString()
        {
            return ToString(WorkspaceParam, ProjectParam, PropertyParam);
        }

        /// <summary>
        /// Creates the formula string from the UDF params
        /// </summary>
        public new static string ToString(string workspace, string project, string property)
        {
            object[] parms = { workspace, project, property };
            return PWFormula.ToString(GetName(), parms);
        }

        public static string ToStringMacroIfError(string workspace, string project, string property, object onErrorValue = null)
        {
            return IFErrorMacro.AddIfErrorFormula(ToString(workspace, project, property), onErrorValue);
        }

        public override async Task<object> GetValueFunc(IInspectorClient client)
        {

            Workspace ws = await client.GetWorkspaceAsync(WorkspaceParam);
            Context.Workspace = ws.Id;
            Context.WorkspaceName = ws.Name;

            Project p = await client.GetProjectAsync(ws, ProjectParam);
            Context.Project = p.Id;
            Context.ProjectName = p.Name;

            object obj = null;
            // A property not found on the project raises NotFoundException instead of returning a
            // value.
            if (!UDFProperty.HasValue(PropertyParam, p, out obj))
            {
                throw new Polyworks.NotFoundException();
            }

            return obj;
        }

        /// <summary>
        /// Context values are those from the last evaluation, so calling this before GetValueFunc
        /// returns whatever construction left there.
        /// </summary>
        public override List<string> GetParamsAsNames()
        {
            List<string> names = new List<string>()
            {
                Context.WorkspaceName,
                Context.ProjectName,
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
                PropertyParam
            };

            return names;
        }

        /// <summary>
        /// When names match IDs, it will always prefer the Name
        /// </summary>
        public override List<string> GetParamsPreferingNames()
        {
            // Each name falls back to the raw argument only when the resolved name is null.
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;

            List<string> names = new List<string>()
            {
                w, p, PropertyParam
            };

            return names;
        }


        public override string ToStringUseNames()
        {
            string w = Context.WorkspaceName ?? WorkspaceParam;
            string p = Context.ProjectName ?? ProjectParam;

            return ToString(w, p, PropertyParam);

        }

        public static string GetName()
        {
            return "PW_ProjectProperty";
        }

    }
}
