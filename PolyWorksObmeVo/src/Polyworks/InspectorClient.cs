namespace PolyWorksObmeVo.Polyworks
{
    using LanroVel.Inspector;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Data;
    using System.Net;
    using Dimension = LanroVel.Inspector.Dimension;

    /// <summary>
    /// Cliente REST que implementa IInspectorClient
    /// </summary>
    public class InspectorClient : IInspectorClient
    {
        /// <summary>
        /// One lock is shared by every instance, so all clients serialize their access to the
        /// shared cache lists through it, not only their own.
        /// </summary>
        private static readonly Object _lock = new Object();

        /// <summary>
        /// A static semaphore with a count of one means that, when Async is false, at most one
        /// remote lookup runs at a time across all clients in the process.
        /// </summary>
        private static readonly System.Threading.SemaphoreSlim _semaphore = new System.Threading.SemaphoreSlim(1);

        private InspectorCache Cache { get; set; }

        /// <summary>
        ///  Obtenha o valor ou defina a fonte de dados do Polyworks usado para obter os recursos.
        /// </summary>
        public IPolyworksDataSource Api { get; set; }

        /// <summary>
        ///  Obtenha o valor ou defina se a fonte de dados deve usar o threading para obter os recursos.
        ///  Setting essa propriedade como 'falso' obtém o recurso somente após o último da requisição anterior ter finalizado.
        /// </summary>
        public bool Async { get; set; }

        /// <summary>
        ///  Inicializando a classe <see cref="InspectorClient"/>
        /// </summary>
        /// <param name="api"> Fonte de dados para obter recursos do Polyworks Inspector </param>
        public InspectorClient(IPolyworksDataSource api)
        {
            Api = api;
            Cache = null;
            // The cache is a process-wide singleton, so every client sees the same workspace tree.
            Cache = InspectorCache.Instance;
            // Creating any client drops the shared workspace list, so lookups that follow start
            // from an empty cache even for clients created earlier. This is done without taking
            // _lock.
            Cache.Workspaces = null;
            // The default is serialized remote lookups through the static semaphore.
            Async = false;
        }

        /// <summary>
        ///  Obtenha o Recurso <see cref="Workspace"/>
        /// </summary>
        /// <param name="workspaceId"> Identificador do Recurso. </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="Workspace"/> </returns>
        public async Task<Workspace> GetWorkspaceAsync(string workspaceId)
        {
            return await this.GetWorkspaceAsync_(workspaceId);
        }

        /// <summary>
        ///  Obtenha o Recurso <see cref="Project"/>
        /// </summary>
        /// <param name="ws"> Recurso <see cref="Workspace"/> em que o projeto corrente está incluso. </param>
        /// <param name="projectid"> ID do projeto. </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="Project"/> </returns>
        public async Task<Project> GetProjectAsync(Workspace ws, string projectid)
        {
            // The child list is created under the lock so that two concurrent callers cannot each
            // assign a fresh list and lose the entries the other adds.
            LockFunc(() =>
            {
                if (ws.Projects == null)
                {
                    ws.Projects = new List<Project>();
                }
            });

            // The cache lookup matches on Id or Name. Because of this, a caller may pass either
            // one, and a project cached under its id is found by its name too.
            return await this.GetEntityAsync
            (
                ws.Projects,
                item => item.Id == projectid || item.Name == projectid,
                async () => { return await this.GetProjectByNameAsync(ws.Id, projectid); },
                (Project x, Project y) => x.Name.CompareTo(y.Name)
            );
        }

        /// <summary>
        ///  Obtenha o Recurso <see cref="PieceBase"/>
        /// </summary>
        /// <param name="ws"> Recurso <see cref="Workspace"/> em que o projeto corrente está incluso. </param>
        /// <param name="p"> Recurso <see cref="Project"/> em que a peça corrente está inclusa. </param>
        /// <param name="pieceid"> ID da peçca </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="PieceBase"/> </returns>
        public async Task<PieceBase> GetPieceBaseAsync(Workspace ws, Project p, string pieceid)
        {
            // This expression allocates a list that is discarded.
            new List<PieceBase>();

            LockFunc(() =>
            {
                if (p.listPieces == null)
                {
                    p.listPieces = new List<PieceBase>();
                }
            });

            // Pieces are matched on BaseName rather than Name, and the cached list is kept sorted
            // by Id.
            return await this.GetEntityAsync
            (
                p.listPieces,
                item => item.Id == pieceid || item.BaseName == pieceid,
                async () => { return await this.GetPieceBaseByNameAsync(ws.Id, p.Id, pieceid); },
                (PieceBase x, PieceBase y) => x.Id.CompareTo(y.Id)
            );
        }

        /// <summary>
        ///  Obtenha o Recurso <see cref="MeasurementObject"/>
        /// </summary>
        /// <param name="ws"> Recurso <see cref="Workspace"/> em que o projeto corrente está incluso. </param>
        /// <param name="proj"> Recurso <see cref="Project"/> em que a peça corrente está inclusa. </param>
        /// <param name="piece"> Recurso <see cref="PieceBase"/> em que o objeto está incluso. </param>
        /// <param name="objectid"> ID do objeto </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="MeasurementObject"/> </returns>
        public async Task<MeasurementObject> GetMeasurementObjectAsync(Workspace ws, Project proj, PieceBase piece, string objectid)
        {
            new List<MeasurementObject>();

            LockFunc(() =>
            {
                if (piece.listMeasurementObjects == null)
                {
                    piece.listMeasurementObjects = new List<MeasurementObject>();
                }
            });

            return await this.GetEntityAsync
            (
                piece.listMeasurementObjects,
                 item => item.Id == objectid || item.Name == objectid,
                async () => { return await this.GetMeasurementObjectByNameAsync(ws.Id, proj.Id, piece.Id, objectid); },
                (MeasurementObject x, MeasurementObject y) => x.Name.CompareTo(y.Name)
            );
        }

        /// <summary>
        ///  Obtenha o Recurso ControlView
        /// </summary>
        /// <param name="ws"> Recurso <see cref="Workspace"/> em que o projeto corrente está incluso. </param>
        /// <param name="proj"> Recurso <see cref="Project"/> em que a peça corrente está inclusa. </param>
        /// <param name="piece"> Recurso <see cref="PieceBase"/> em que o objeto está incluso. </param>
        /// <param name="controlViewid"> ID do objeto </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="ControlView"/> </returns>
        public async Task<ControlView> GetControlViewAsync(Workspace ws, Project proj, PieceBase piece, string controlViewid)
        {
            LockFunc(()=>
            {
                if (piece.listControlViews == null)
                {
                    piece.listControlViews = new List<ControlView>();
                }
            });

            return await this.GetEntityAsync
            (
                piece.listControlViews,
                item => item.Id == controlViewid || item.Name == controlViewid,
                async () => { return await this.GetControlViewByNameAsync(ws.Id, proj.Id, piece.Id, controlViewid); },
                (ControlView x, ControlView y) => x.Name.CompareTo(y.Name)
            );
        }

        /// <summary>
        ///  Obtenha o Recurso <see cref="Dimension"/>
        /// </summary>
        /// <param name="ws"> Recurso <see cref="Workspace"/> em que o projeto corrente está incluso. </param>
        /// <param name="proj"> Recurso <see cref="Project"/> em que a peça corrente está inclusa. </param>
        /// <param name="piece"> Recurso <see cref="PieceBase"/> em que o objeto está incluso. </param>
        /// <param name="measurementObject"> Recurso <see cref="MeasurementObject"/> em que o objeto está incluso. </param>
        /// <param name="dimension"> ID da dimensão. </param>
        /// <returns> Objeto Tarefa contendo o Recurso <see cref="Dimension "/> </returns>
        public async Task<Dimension> GetMeasurementObjectDimensionAsync(Workspace ws, Project proj, PieceBase piece, MeasurementObject measurementObject, string dimension)
        {
            // This follows the same lazy creation of a child list as above, here for the
            // dimensions of a measured object.
            LockFunc(()=>                     {
                if (measurementObject.listDimensions == null)
                {
                    measurementObject.listDimensions = new List<Dimension>();
                }
            });

            // Dimensions are matched on Control, but this list is sorted by ObjectName. That is a
            // different key from the one the control view dimension list uses.
            return await this.GetEntityAsync
            (
                measurementObject.listDimensions,
                 item => item.Id == dimension || item.Control == dimension,
                async () => { return await this.GetMeasurementObjectDimensionByNameAsync(ws.Id, proj.Id, piece.Id, measurementObject.Id, dimension); },
                (Dimension x, Dimension y) => x.ObjectName.CompareTo(y.ObjectName)
            );
        }

        /// <summary>
        /// This looks up a dimension under a control view, using the cache first and then the
        /// remote interface. The cached list is sorted by Control.
        /// </summary>
        public async Task<Dimension> GetControlViewDimensionAsync(Workspace ws, Project proj, PieceBase piece, ControlView cv, string dimensionid)
        {
            LockFunc(() =>
            {
                if (cv.listDimensions == null)
                {
                    cv.listDimensions = new List<Dimension>();
                }
            });

            return await this.GetEntityAsync
            (
                cv.listDimensions,
                item => item.Id == dimensionid || item.Control == dimensionid,
                async () => { return await this.GetControlViewDimensionByNameAsync(ws.Id, proj.Id, piece.Id, cv.Id, dimensionid); },
                (Dimension x, Dimension y) => x.Control.CompareTo(y.Control)
            );
        }
        /// <summary>
        /// This looks up a report table of a piece by id or name, using the cache first and then
        /// the remote interface.
        /// </summary>
        public async Task<ReportItemTable> GetReportTableAsync(Workspace ws, Project proj, PieceBase piece, string tableid)
        {
            LockFunc(()=>
            {
                if (piece.listReportTables == null)
                {
                    piece.listReportTables = new List<ReportItemTable>();
                }

            });
            return await this.GetEntityAsync
            (
                piece.listReportTables,
                item => item.Id == tableid || item.Name == tableid,
                async () => { return await this.GetReporTableByNameAsync(ws.Id, proj.Id, piece.Id, tableid); },
                (ReportItemTable x, ReportItemTable y) => x.Name.CompareTo(y.Name)
            );
        }

        /// <summary>
        /// Limpa o cache
        /// </summary>
        public void ClearCache()
        {
            // Clearing affects the shared singleton, so every client in the process loses its
            // cached entries.
            LockFunc(() =>
            {
                Cache.Clear();
            });
        }

        /// <summary>
        /// Workspaces are the root of the cache tree, and every other lookup hangs off one of them.
        /// </summary>
        private async Task<Workspace> GetWorkspaceAsync_(string workspaceId)
        {
            LockFunc(() =>
            {
                if (Cache.Workspaces == null)
                {
                    Cache.Workspaces = new List<Workspace>();
                }
            });

            return await this.GetEntityAsync
            (
                Cache.Workspaces,
                item => item.Id == workspaceId || item.Name == workspaceId,
                async () => { return await this.GetWorkspaceByNameAsync(workspaceId); },
                (Workspace x, Workspace y) => x.Name.CompareTo(y.Name)
            );
        }

        /// <summary>
        /// A null, empty or whitespace id is reported as not found rather than as an argument
        /// error, so callers only need to handle one exception type.
        /// </summary>
        private void ValidateEntityId(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new NotFoundException();
            }
        }

        private async Task<Workspace> GetWorkspaceByNameAsync(string workspaceId)
        {
            this.ValidateEntityId(workspaceId);

            List<Workspace> workspaces = await this.Api.GetWorkspaces(QueryFilters.ByIdOrName(workspaceId), null);

            // An empty result from the filtered query becomes a NotFoundException, and the first
            // match wins when several are returned.
            if (workspaces.Count <= 0)
            {
                throw new NotFoundException();
            }
            
            return workspaces[0]; 
        }

        /// <summary>
        /// This filters on the client side by exact Name over every workspace, which needs a full
        /// listing call.
        /// </summary>
        private async Task<List<Workspace>> GetWorkspacesByNameFilterLocal(string wid)
        {
            List<Workspace> l = (await this.Api.GetWorkspaces(null, null)).Where(e => e.Name == wid).ToList<Workspace>();
            return l;
        }

        private async Task<Project> GetProjectByNameAsync(string workspaceId, string projectIdOrName)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectIdOrName);

            List<Project> projects = await this.Api.GetActiveProjects(workspaceId,
                QueryFilters.ByIdOrName(projectIdOrName), null);
            if (projects.Count <= 0)
            {
                throw new NotFoundException();
            }

            return projects.First();
        }

        private async Task<List<Project>> GetProjectByNameLocal(string workspaceId, string projectIdOrName)
        {
            return (await this.Api.GetProjects(workspaceId, null, null)).Where(e => e.Name == projectIdOrName).ToList<Project>();
        }

        private async Task<List<Piece>> GetPieceByNameLocal(string wid, string pid, string name)
        {
            return (await this.Api.GetPieces(wid, pid, null, null)).Where(e => e.BaseName == name).ToList<Piece>();
        }

        private async Task<PieceBase> GetPieceBaseByNameAsync(string workspaceId,
            string projectId, string pieceIdOrName)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceIdOrName);

            PieceBase p = null;
            
            // The lookup first tries the id or name as a Piece. If that is not found, it retries
            // as a PieceTemplate.
            try
            {
                List<PieceBase> pieces = await this.Api.GetPiecesBase(workspaceId,
                                projectId, QueryFilters.ByPieceIdOrName(pieceIdOrName, new Piece()), null);

                if (pieces.Count <= 0)
                {
                    throw new NotFoundException();

                }
                p = pieces.First();
            }
            catch (Exception e)
            {
                // Only not-found errors trigger the template retry. Any other failure is rethrown.
                // "throw e" resets the stack trace.
                if (!IsNotFound(e))
                {
                    throw e;
                }
                // On this path p is taken from the first template found.
                List<PieceBase> pts = await this.Api.GetPiecesBase(workspaceId,
                                projectId, QueryFilters.ByPieceIdOrName(pieceIdOrName, new PieceTemplate()), null);
                if (pts.Count <= 0)
                {
                    throw new NotFoundException();
                }
                p = pts.First();
            }


            return p;
        }

        /// <summary>
        /// This is a local exact match on BaseName over every piece base of the project.
        /// </summary>
        private async Task<List<PieceBase>> GetPieceBaseByNameLocal(string wid, string pid, string name)
        {
            return (await this.Api.GetPiecesBase(wid, pid, null, null)).Where(e => e.BaseName == name).ToList<PieceBase>();
        }

        private async Task<MeasurementObject> GetMeasurementObjectByNameAsync(string workspaceId,
            string projectId,
            string pieceId,
            string objectIdOrName)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceId);
            this.ValidateEntityId(objectIdOrName);

            List<MeasurementObject> mobjects = await this.Api.GetMeasurementObjects(workspaceId,
                projectId, pieceId, QueryFilters.ByIdOrName(objectIdOrName), null);

            if (mobjects.Count <= 0)
            {
                throw new NotFoundException();
            }

            return mobjects.First();
        }

        private async Task<List<MeasurementObject>> GetMeasurementObjectByNameLocal(string workspaceId,
            string projectId,
            string pieceId,
            string objectIdOrName)
        {
            return (await this.Api.GetMeasurementObjects(workspaceId, projectId, pieceId, null, null)).Where(e => e.Name == objectIdOrName).ToList<MeasurementObject>();
        }

        private async Task<ControlView> GetControlViewByNameAsync(string workspaceId,
            string projectId,
            string pieceId,
            string controlViewIdOrName)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceId);
            this.ValidateEntityId(controlViewIdOrName);

            List<ControlView> controlViews = await this.Api.GetControlViews(workspaceId,
                projectId, pieceId, QueryFilters.ByIdOrName(controlViewIdOrName), null);

            if (controlViews.Count <= 0)
            {
                throw new NotFoundException();
            }

            return controlViews.First();
        }

        private async Task<List<ControlView>> GetControlViewByNameLocal(string workspaceId,
            string projectId,
            string pieceId,
            string controlViewIdOrName)
        {
            return (await this.Api.GetControlViews(workspaceId, projectId, pieceId, null, null)).Where(e => e.Name == controlViewIdOrName).ToList<ControlView>();
        }

        private async Task<Dimension> GetMeasurementObjectDimensionByNameAsync(string workspaceId,
            string projectId,
            string pieceId,
            string objectId,
            string dimension)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceId);
            this.ValidateEntityId(objectId);
            this.ValidateEntityId(dimension);

            // The dimension query uses a dimension-specific filter, not the generic id-or-name
            // filter that is used for the other types.
            List<Dimension> dimensions = await this.Api.GetMeasurementObjectDimensions(workspaceId,
                projectId, pieceId, objectId, QueryFilters.ByDimensionIdOrName(dimension), null);

            if (dimensions.Count <= 0)
            {
                throw new NotFoundException();
            }

            return dimensions.First();
        }

        private async Task<List<Dimension>> GetMeasurementObjectDimensionByNameLocal(string workspaceId,
            string projectId,
            string pieceId,
            string objectId,
            string dimension)
        {
            return (await this.Api.GetMeasurementObjectDimensions(workspaceId, projectId, pieceId, objectId, null, null)).Where(e => e.Control == dimension).ToList<Dimension>();
        }

        private async Task<Dimension> GetControlViewDimensionByNameAsync(string workspaceId,
            string projectId,
            string pieceId,
            string cv,
            string dimension)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceId);
            this.ValidateEntityId(cv);
            this.ValidateEntityId(dimension);

            List<Dimension> dimensions = await this.Api.GetControlViewDimensions(workspaceId,
                projectId, pieceId, cv, QueryFilters.ByDimensionIdOrName(dimension), null);

            if (dimensions.Count <= 0)
            {
                throw new NotFoundException();
            }

            return dimensions.First();
        }

        private async Task<List<Dimension>> GetControlViewDimensionByNameLocal(string workspaceId,
            string projectId,
            string pieceId,
            string cv,
            string dimension)
        {
            return (await this.Api.GetControlViewDimensions(workspaceId,
                projectId, pieceId, cv, null, null)).Where(e => e.Control == dimension).ToList<Dimension>();
        }

        private async Task<ReportItemTable> GetReporTableByNameAsync(string workspaceId,
            string projectId,
            string pieceId,
            string idOrName)
        {
            this.ValidateEntityId(workspaceId);
            this.ValidateEntityId(projectId);
            this.ValidateEntityId(pieceId);
            this.ValidateEntityId(idOrName);

            List<ReportItemTable> dimensions = await this.Api.GetReportItemTables(workspaceId,
                projectId, pieceId, QueryFilters.ByIdOrName(idOrName), null);

            if (dimensions.Count <= 0)
            {
                throw new NotFoundException();
            }

            return dimensions.First();
        }

        private async Task<List<ReportItemTable>> GetReporTableByNameLocal(string workspaceId,
            string projectId,
            string pieceId,
            string name)
        {
            return (await this.Api.GetReportItemTables(workspaceId, projectId, pieceId, null, null)).Where(e => e.Name == name).ToList<ReportItemTable>();
        }


        #region  Auxilliary Methods
        /// <summary>
        /// Every cache list mutation must go through this method or through the lock in
        /// GetEntityAsync, because the lists are shared between clients and threads.
        /// </summary>
        private void LockFunc(Action action)
        {
            lock (_lock)
            {
                action();
            }
        }

        /// <summary>
        /// This is a cache-then-fetch routine. It takes the lock to search, releases the lock while
        /// awaiting the fetch, and locks again to insert. Two callers that miss at the same time
        /// can therefore both fetch and both add the same item, which leaves duplicates in the
        /// list.
        /// </summary>
        private async Task<T> GetEntityAsync<T>(List<T> entities, Func<T, bool> predicate, Func<Task<T>> getEntity, Comparison<T> compare)   
        {
            lock (_lock)
            {
                // The predicate runs under the lock, so it must not block or call back into the
                // client.
                var entity = entities.FirstOrDefault(predicate);
                if (entity != null)
                {
                    return entity;
                }
            }

            // The result stays at default(T) (null for these reference types) if the fetch returns
            // nothing.
            T e = default(T);

            if (Async)
            {

                // Asincrono, performance melhor, porem sob custo de falhar caso o remoto demore a responder 
                e = await getEntity();
            }
            else
            {
                // Sincrono, perfomance menor, porem garantia de recebimento de recurso
                await _semaphore.WaitAsync();
                // try/finally makes sure a fetch that throws still releases the semaphore. Without
                // it, every later lookup would wait forever.
                try
                {
                    e = await getEntity();
                }
                finally
                {
                    _semaphore.Release();
                }
            }

            lock (_lock)
            {
                // A null fetch result is not cached, so the next call for the same key queries the
                // remote interface again.
                if (e != null)
                {
                    // Caso o remoto tenha o recurso solicitado, retornamos o mesmo
                    // ao cache
                    entities.Add(e);
                    // The whole list is re-sorted after each insert. The compare delegate throws
                    // if the key it reads is null on an item.
                    entities.Sort(compare);
                }
            }
            // e potencialmente nulo
            return e;
        }

        /// <summary>
        /// Both the client's own NotFoundException and a remote 404 count as "not found". Every
        /// other error counts as a real failure.
        /// </summary>
        private bool IsNotFound(Exception e)
        {
            // Ok, tratamento interno
            if (e is NotFoundException)
            {
                return true;
            }
            // Talvez o erro tenha vindo do remoto, situação esperada.
            if ((e is IMOpenAPI.RestException) && (((IMOpenAPI.RestException)e).StatusCode == HttpStatusCode.NotFound))
            {
                return true;
            }
            return false;
        }


        #endregion

    }
}
