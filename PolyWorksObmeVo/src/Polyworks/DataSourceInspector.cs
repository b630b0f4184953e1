namespace PolyWorksObmeVo.Polyworks
{
    using Newtonsoft.Json;
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using IMOpenAPI;
    using Workspace = LanroVel.Inspector.Workspace;
    using Project = LanroVel.Inspector.Project;
    using Piece = LanroVel.Inspector.Piece;

    /// <summary>
    /// Representa uma fonte de dados para o Polyworks Inspector via REST API
    /// </summary>
    public class DataSourceInspector : DataSourceRestApi
    {
        /// <summary>
        /// The path is stored only to be returned by GetWorkspacePath.
        /// </summary>
        private string WorkspacePath { get; set; }

        /// <summary>
        /// Inicializa uma classe <see cref="DataSourceInspector"/> para o workspace, versão e URI informados
        /// </summary>
        /// <param name="workspacePath">Caminho para o workspace no Polyworks Inspector</param>
        /// <param name="version">Versão do Polyworks Inspector REST API</param>
        /// <param name="uri">URI do Polyworks Inspector REST API</param>
        public DataSourceInspector(string workspacePath, string version, Uri uri) : base(version)
        {
            this.WorkspacePath = workspacePath;
            this.URIBase = uri;
            // This is the fixed display name of this data source.
            this.DataSourceName = "PolyWorks | Inspector";
        }

        /// <summary>
        /// Obtém a coleção de Workspaces de acordo com o filtro informado.
        /// </summary>
        /// <param name="filter">Filtro de pesquisa dos Workspaces</param>
        /// <param name="fields">Campos associados ao Workspaces</param>
        /// <returns>Lista de Workspaces localizados</returns>
        /// <exception cref="UnauthorizedException">No caso de falta de autenticação/autorização.</exception>
        public override async Task<List<Workspace>> GetWorkspaces(string filter = null, string fields = null)
        {
            // Workspaces with a null or empty Name get their Id as Name. Name-based lookups and
            // name sorting in the cache then always have a value to compare.
            List<Workspace> workspaces = await base.GetWorkspaces(filter, fields);
            foreach (var workspace in workspaces)
            {
                if (string.IsNullOrEmpty(workspace.Name))
                {
                    workspace.Name = workspace.Id;
                }
            }
            return workspaces;
        }

        /// <summary>
        /// Obtém um Workspace dado a sua identificação.
        /// </summary>
        /// <param name="idws">Identificador do Workspace.</param>
        /// <returns>Workspace a ser obtido.</returns>
        public override async Task<Workspace> GetWorkspace(string idws)
        {
            Workspace ws = await base.GetWorkspace(idws);
            // The base may return null for a missing workspace, so the null check comes before the
            // name fill.
            if ((ws != null) && (string.IsNullOrEmpty(ws.Name)))
            {
                ws.Name = ws.Id;
            }
            return ws;
        }

        /// <summary>
        /// This returns the path given to the constructor unchanged.
        /// </summary>
        public override string GetWorkspacePath()
        {
            return WorkspacePath;
        }

        /// <summary>
        /// Obtém um Projeto dado seu identificador. 
        /// </summary>
        /// <param name="workspace">Identificador do Workspace que contém o Projeto a ser obtido.</param>
        /// <param name="idproject">Identificador do Projeto a ser obtido.</param>
        /// <returns>Projeto ou null caso o Projeto não exista.</returns>
        /// <exception cref="InvalidDataException">No caso dos parâmetros <paramref name="workspace"/> e <paramref name="idproject"/> estejam em formatos inválidos.</exception>
        /// <exception cref="ItemNotFoundException">No caso do Projeto não existir.</exception>
        public override async Task<Project> GetProject(string workspace, string idproject)
        {

            // This applies the same Id-for-Name fallback to a single project. A null result is
            // passed through.
            Project proj = await base.GetProject(workspace, idproject);
            if ((proj != null) && (string.IsNullOrEmpty(proj.Name)))
            {
                proj.Name = proj.Id;
            }
            return proj;
        }

        /// <summary>
        /// Obtém a coleção de Pieces do tipo Piece de um determinado Project de acordo com o filtro informado (texto separado por vírgula).
        /// O texto de filtro usa o seguinte formato: RecordName=value1;MeasurementObjectTag=value2.
        /// Obs.: somente são suportados os atributos (campos) no formato AND (RecordName=value1&MeasurementObjectTag=value2 In expressões JSON).
        /// </summary>
        /// <param name="workspace">Identificador do WorkSpace a qual pertence os Projects.</param>
        /// <param name="project">Identificador do Project a ser lido.</param>
        /// <param name="filter">Filtro de pesquisa dos Piece</param>
        /// <param name="fields">Campos associados aos Pieces.</param>
        /// <returns>Lista de Pieces localizados</returns> 
        /// 
        public override async Task<List<Piece>> GetPieces(string workspace, string project, string filter = null, string fields = null)
        {
            
            // Recupera como base a chamada internal do Controller
            List<Piece> pieces = await base.GetPieces(workspace, project, filter, fields);
            // Null entries in the list are skipped and passed through, not removed. Pieces with no
            // PieceName get their Id.
            foreach (var piece in pieces)
            {
                if ((piece != null)  && (string.IsNullOrEmpty(piece.PieceName)))
                {
                    piece.PieceName = piece.Id;
                }
            }
            return pieces;
        }

        /// <summary>
        /// Obtém um Piece dado seu identificador.
        /// </summary>
        /// <param name="workspace">Identificador do Workspace a qual pertence os Projects.</param>
        /// <param name="project">Identificador do Projeto a ser lido.</param>
        /// <param name="piece">Identificador do Piece a ser obtido.</param>
        /// <returns>Piece ou null caso o Piece não exista</returns>
        public override async Task<Piece> GetPiece(string workspace, string project, string piece)
        {
            // This applies the same Id-for-PieceName fallback to a single piece, and a null result
            // is returned as is.
            Piece p = await base.GetPiece(workspace, project, piece);
            if ((p != null) && (string.IsNullOrEmpty(p.PieceName)))
            {
                p.PieceName = p.Id;
            }
            return p;
        }

    }
}
