using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using IMOpenAPI;

namespace LanroVel.Inspector
{
    /// <summary>
    /// Thin wrapper over a shared IMOpenAPI.Client. Every method builds a relative resource path,
    /// appends optional query parameters, and hands the request to that client. No state is kept
    /// between calls, so one instance can serve many concurrent requests if the client allows it.
    /// </summary>
    public class Userdata
    {
        /// <summary>
        /// This is the only member the methods use. It is assigned once in the constructor and
        /// never replaced.
        /// </summary>
        private IMOpenAPI.Client m_restClient;
        /// <summary>
        /// The client is stored without a null check. A null client fails only at the first
        /// request, not here.
        /// </summary>
        public Userdata(IMOpenAPI.Client client_)
        {
            m_restClient = client_;
        }

        /// <summary>
        /// Get a list of Workspace objects.
        /// </summary>
        /// <remarks>
        /// Lists the Workspace with its details information.
        /// </remarks>
        public async Task<List<Workspace>> WorkspacesGet (string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // The path has no leading slash, like every other path in this class.
            var url_ = "Workspaces";

            // Query parameters are appended only after the path is final. That way the text of a
            // filter or fields value can never be touched by the placeholder replacements used in
            // other methods.
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                    new QueryParam ("filter", filter, false),
                    new QueryParam ("fields", fields, false)
    });
            // The call is awaited, so transport and deserialization errors surface to the caller
            // at await time. The token is passed through unchanged, so cancellation is decided by
            // the client.
            return await m_restClient.GetJsonAsync<List<Workspace>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Workspace object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Workspace with its relevant details information.
        /// </remarks>
        public async Task<Workspace> WorkspacesWorkspaceIdGet (string WorkspaceId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Placeholders are literal text swapped by string.Replace, not a format string. The
            // braces must match the Replace keys exactly, or the placeholder stays in the URL as
            // is.
            var url_ = "Workspaces/{WorkspaceId}";
            // string.Format("{0}", x) turns a null id into an empty string. A null WorkspaceId
            // therefore yields "Workspaces/" rather than an exception. The id is inserted without
            // escaping, so it must already be a valid single path segment. For example, an id
            // containing '/' would add a path level.
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            // Only fields is offered on single-object gets. Filtering applies to the list
            // endpoints.
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Workspace>(url_, cancel);
        }

        /// <summary>
        /// Get a list of Project objects.
        /// </summary>
        /// <remarks>
        /// Lists the Projects the current user has access to inside the given workspace.
        /// </remarks>
        public async Task<List<Project>> WorkspacesProjectsGet (string WorkspaceId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Same pattern as the workspace list, one level deeper. The WorkspaceId scopes the
            // result.
            var url_ = "Workspaces/{WorkspaceId}/Projects";
            // A null or empty WorkspaceId gives "Workspaces//Projects", a path the server sees
            // with an empty segment.
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Project>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Project object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Project object with its details information.
        /// </remarks>
        public async Task<Project> WorkspacesProjectsProjectIdGet (string WorkspaceId, string ProjectId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Replacements run in the order the placeholders appear. Each Replace substitutes
            // every occurrence of its key.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            // Because ProjectId is replaced after WorkspaceId, a WorkspaceId value that itself
            // contained the text "{ProjectId}" would be rewritten here. Ids are expected not to
            // contain placeholder text.
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Project>(url_, cancel);
        }

        /// <summary>
        /// Get a list of PieceBase objects.
        /// </summary>
        /// <remarks>
        /// Gets all PieceBase objects for a given project. The result will be the base class PieceBase, so use
        /// PieceType properties to cast them to the correct PieceBase derived classes.
        /// </remarks>
        public async Task<List<PieceBase>> WorkspacesProjectsPiecesGet (string WorkspaceId, string ProjectId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // The list is deserialized as PieceBase. Any fields specific to a derived piece type
            // that PieceBase does not declare are not kept by this typed call.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            // The generic argument fixes the element type. Changing it to a derived class would
            // make every element that type regardless of PieceType.
            return await m_restClient.GetJsonAsync<List<PieceBase>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific PieceBase object.
        /// </summary>
        /// <remarks>
        /// Gets a specific PieceBase object with its details information. The result will be the base class
        /// PieceBase, so use PieceType properties to cast them to the correct PieceBase derived classes.
        /// </remarks>
        public async Task<PieceBase> WorkspacesProjectsPiecesPieceBaseIdGet (string WorkspaceId, string ProjectId, string PieceBaseId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // All three ids are required. An empty one produces a double slash in the path rather
            // than a shorter URL.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<PieceBase>(url_, cancel);
        }

        /// <summary>
        /// Get a list of ColorMap objects.
        /// </summary>
        /// <remarks>
        /// Gets all ColorMap objects for a given PieceBase.
        ///    Available since API level 22
        /// </remarks>
        public async Task<List<ColorMap>> WorkspacesProjectsPiecesColorMapsGet (string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Color map calls use the same three-level scope as the piece they belong to.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ColorMap>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ColorMap object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ColorMap object with its details information.
        ///    Available since API level 22
        /// </remarks>
        public async Task<ColorMap> WorkspacesProjectsPiecesColorMapsColorMapIdGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Four ids must be supplied in parent-to-child order to match the placeholder chain.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ColorMap>(url_, cancel);
        }

        /// <summary>
        /// Get a list of ColorMapPointAnnotation objects.
        /// </summary>
        /// <remarks>
        /// Gets all ColorMapPointAnnotation objects for a given ColorMap.
        ///    Available since API level 22
        /// </remarks>
        public async Task<List<ColorMapPointAnnotation>> WorkspacesProjectsPiecesColorMapsAnnotationsGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Annotations are nested under a specific color map, so the ColorMapId is part of the
            // scope, not a filter.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/Annotations";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ColorMapPointAnnotation>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ColorMapPointAnnotation object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ColorMapPointAnnotation object with its details information.
        ///    Available since API level 22
        /// </remarks>
        public async Task<ColorMapPointAnnotation> WorkspacesProjectsPiecesColorMapsAnnotationsColorMapPointAnnotationIdGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string ColorMapPointAnnotationId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // This is the deepest path in the class, with five placeholders. Each must be
            // replaced, or its literal braces are sent to the server.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/Annotations/{ColorMapPointAnnotationId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ = url_.Replace("{ColorMapPointAnnotationId}", string.Format("{0}", ColorMapPointAnnotationId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ColorMapPointAnnotation>(url_, cancel);
        }

        /// <summary>
        /// Get the color scale of a given ColorMap.
        /// </summary>
        /// <remarks>
        ///    Available since API level 22
        /// </remarks>
        public async Task<string> WorkspacesProjectsPiecesColorMapsColorScaleGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, CancellationToken cancel = default(CancellationToken))
        {
            // This endpoint takes no filter or fields, so no query string is appended.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/ColorScale";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));

            // The response body is deserialized as a JSON string value, not returned as raw text.
            return await m_restClient.GetJsonAsync<string>(url_, cancel);
        }

        /// <summary>
        /// Get a list of Texture objects.
        /// </summary>
        /// <remarks>
        /// Gets all Texture objects for a given ColorMap. Please note that only file formats supported by
        /// inspector are exposed through OpenAPI.
        ///    Available since API level 22
        /// </remarks>
        public async Task<List<Texture>> WorkspacesProjectsPiecesColorMapsTexturesGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Textures belong to a color map, so the four ids scope the list.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/Textures";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Texture>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Texture object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Texture object with its details information.
        ///    Available since API level 22
        /// </remarks>
        public async Task<Texture> WorkspacesProjectsPiecesColorMapsTexturesTextureIdGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string TextureId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Returns only metadata. The file itself comes from the method that ends in
            // "/Texture".
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/Textures/{TextureId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ = url_.Replace("{TextureId}", string.Format("{0}", TextureId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Texture>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Texture object file.
        /// </summary>
        /// <remarks>
        /// Gets a specific Texture file associated with a Texture object. Please note that only file formats
        /// supported by inspector are exposed through OpenAPI.
        ///    Available since API level 22
        /// </remarks>
        public async Task<Stream> WorkspacesProjectsPiecesColorMapsTexturesTextureGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ColorMapId, string TextureId, CancellationToken cancel = default (CancellationToken))
        {
            // Same path as the texture object, with the extra "/Texture" segment selecting the
            // file content.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ColorMaps/{ColorMapId}/Textures/{TextureId}/Texture";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ColorMapId}", string.Format("{0}", ColorMapId));
            url_ = url_.Replace("{TextureId}", string.Format("{0}", TextureId));

            // The body is returned as a Stream, not deserialized. Nothing here reads, buffers or
            // disposes it, so that is left to the caller.
            return await m_restClient.GetStreamAsync(url_, cancel);
        }

        /// <summary>
        /// Get a list of ControlView objects.
        /// </summary>
        /// <remarks>
        /// Gets all ControlView objects for a given PieceBase.
        ///    Available since API level 22
        /// </remarks>
        public async Task<List<ControlView>> WorkspacesProjectsPiecesControlViewsGet (string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Control views are scoped by piece. Their snapshots and dimensions hang off the
            // ControlViewId.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ControlView>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ControlView object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ControlView object with its details information.
        ///    Available since API level 22
        /// </remarks>
        public async Task<ControlView> WorkspacesProjectsPiecesControlViewsControlViewIdGet (string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string fields = null, CancellationToken cancel = default (CancellationToken))
        {
            // Four ids, in the same order as the path segments.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery (new QueryParam [] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ControlView>(url_, cancel);
        }

        /// <summary>
        /// Get a list of ReportItemSnapshot objects.
        /// </summary>
        /// <remarks>
        /// Gets all ReportItemSnapshot objects relative to the ControlView requested.
        ///    Available since API level 22
        /// </remarks>
        public async Task<List<ReportItemSnapshot>> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // The collection segment is "ControlViewSnapshots", while the return type is
            // ReportItemSnapshot. The path segment is what the server matches.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}/ControlViewSnapshots";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ReportItemSnapshot>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ReportItemSnapshot object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ReportItemSnapshot object with its details information.
        ///    Available since API level 22
        /// </remarks>
        public async Task<ReportItemSnapshot> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsReportItemSnapshotIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string ReportItemSnapshotId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // The snapshot id placeholder is named ReportItemSnapshotId even though it sits under
            // ControlViewSnapshots.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}/ControlViewSnapshots/{ReportItemSnapshotId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ = url_.Replace("{ReportItemSnapshotId}", string.Format("{0}", ReportItemSnapshotId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ReportItemSnapshot>(url_, cancel);
        }

        /// <summary>
        /// Get a snapshot image file from a ControlView.
        /// </summary>
        /// <remarks>
        /// Gets a specific File associated with a ControlView in png format with its transparency level
        /// fully transparent.
        ///    Available since API level 22
        /// </remarks>
        public async Task<Stream> WorkspacesProjectsPiecesControlViewsControlViewSnapshotsImageGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string ReportItemSnapshotId, CancellationToken cancel = default(CancellationToken))
        {
            // Image bytes come back as a Stream, with no query parameters.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}/ControlViewSnapshots/{ReportItemSnapshotId}/Image";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ = url_.Replace("{ReportItemSnapshotId}", string.Format("{0}", ReportItemSnapshotId));

            // The caller receives the open Stream and handles reading and disposal.
            return await m_restClient.GetStreamAsync(url_, cancel);
        }

        /// <summary>
        /// Get a list of Dimension objects from a given ControlView.
        /// </summary>
        /// <remarks>
        /// Gets all Dimension objects for a given ControlView.
        /// </remarks>
        public async Task<List<Dimension>> WorkspacesProjectsPiecesControlViewsDimensionsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Dimensions are reachable both from a control view here and from a measurement object
            // further down. The two paths differ only in the parent segment.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}/Dimensions";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Dimension>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Dimension object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Dimension object with its details information.
        /// </remarks>
        public async Task<Dimension> WorkspacesProjectsPiecesControlViewsDimensionsDimensionIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ControlViewId, string DimensionId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Same Dimension type as the measurement object variant, reached through a control
            // view.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ControlViews/{ControlViewId}/Dimensions/{DimensionId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ControlViewId}", string.Format("{0}", ControlViewId));
            url_ = url_.Replace("{DimensionId}", string.Format("{0}", DimensionId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Dimension>(url_, cancel);
        }

        /// <summary>
        /// Get a list of MeasurementObject objects.
        /// </summary>
        /// <remarks>
        /// Gets all MeasurementObject objects for a given PieceBase called.
        /// </remarks>
        public async Task<List<MeasurementObject>> WorkspacesProjectsPiecesMeasurementObjectsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // The list is typed as the base MeasurementObject. Subclass-only properties such as
            // those of Airfoil are not kept by this typed call.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/MeasurementObjects";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<MeasurementObject>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific MeasurementObject object.
        /// </summary>
        /// <remarks>
        /// Gets a specific MeasurementObject object with its details information.
        /// </remarks>
        public async Task<MeasurementObject> WorkspacesProjectsPiecesMeasurementObjectsMeasurementObjectIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string MeasurementObjectId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Single measurement object, with only the fields query parameter.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/MeasurementObjects/{MeasurementObjectId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{MeasurementObjectId}", string.Format("{0}", MeasurementObjectId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<MeasurementObject>(url_, cancel);
        }

        /// <summary>
        /// Get a list of Dimension objects from a given MeasurementObject.
        /// </summary>
        /// <remarks>
        /// Gets all Dimension objects  belonging to a specific MeasurementObject for a given PieceBase.
        /// </remarks>
        public async Task<List<Dimension>> WorkspacesProjectsPiecesMeasurementObjectsDimensionsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string MeasurementObjectId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Dimensions scoped to one measurement object rather than a control view.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/MeasurementObjects/{MeasurementObjectId}/Dimensions";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{MeasurementObjectId}", string.Format("{0}", MeasurementObjectId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Dimension>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Dimension object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Dimension object with its details information.
        /// </remarks>
        public async Task<Dimension> WorkspacesProjectsPiecesMeasurementObjectsDimensionsDimensionIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string MeasurementObjectId, string DimensionId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Mirrors the control view dimension lookup, with MeasurementObjects as the parent
            // segment.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/MeasurementObjects/{MeasurementObjectId}/Dimensions/{DimensionId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{MeasurementObjectId}", string.Format("{0}", MeasurementObjectId));
            url_ = url_.Replace("{DimensionId}", string.Format("{0}", DimensionId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Dimension>(url_, cancel);
        }

        /// <summary>
        /// Open a given PieceBase, use publication thumbnail image if available.
        /// </summary>
        /// <remarks>
        /// Open a given PieceBase in Inspector 3D if it is open it will return the Inspector 3D URL so it can
        /// be displayed in the UI, if the PieceBase has publications with thumbnail images, the thumbnail
        /// image will be returned until the associated Inspector 3D session is loaded.
        /// </remarks>
        public async Task<string> WorkspacesProjectsPiecesOpenPost(string WorkspaceId, string ProjectId, string PieceBaseId, CancellationToken cancel = default(CancellationToken))
        {
            // This is the only POST in the class. It changes server state by opening the piece, so
            // repeated calls are not read-only.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/Open";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));

            // No body argument is passed, only the path and token. The reply is deserialized as a
            // JSON string.
            return await m_restClient.PostJsonAsync<string>(url_, cancel);
        }

        /// <summary>
        /// Get a list of ReferenceTarget objects.
        /// </summary>
        /// <remarks>
        /// Gets all ReferenceTarget objects for a given PieceBase.
        /// </remarks>
        public async Task<List<ReferenceTarget>> WorkspacesProjectsPiecesReferenceTargetsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Reference targets for the piece, with filter and fields like the other lists.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ReferenceTargets";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ReferenceTarget>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ReferenceTarget object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ReferenceTarget object with its details information.
        /// </remarks>
        public async Task<ReferenceTarget> WorkspacesProjectsPiecesReferenceTargetsReferenceTargetIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReferenceTargetId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Single reference target lookup.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ReferenceTargets/{ReferenceTargetId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReferenceTargetId}", string.Format("{0}", ReferenceTargetId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ReferenceTarget>(url_, cancel);
        }

        /// <summary>
        /// Get a list of Reference objects.
        /// </summary>
        /// <remarks>
        /// Gets all Reference objects for a given PieceBase or Workspace. If a Workspace was given no
        /// ReferenceTargets will be returned. Please note. Only ReferenceTargets which have at least 1
        /// Publication for the desired PieceBase are exposed to OpenAPI.
        /// </remarks>
        public async Task<List<Reference>> WorkspacesProjectsPiecesReferencesGet(string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // References listed under a specific piece. The path always includes PieceBaseId.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/References";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Reference>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Reference object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Reference object with its details information.
        /// </remarks>
        public async Task<Reference> WorkspacesProjectsPiecesReferencesReferenceIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReferenceId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Single reference lookup. The file content comes from the "/Obj" variant below.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/References/{ReferenceId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReferenceId}", string.Format("{0}", ReferenceId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<Reference>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Reference object file.
        /// </summary>
        /// <remarks>
        /// Gets a specific Reference object file (*.obj) which are basically theoretical data in a 3d model
        /// file.
        /// </remarks>
        public async Task<Stream> WorkspacesProjectsPiecesReferencesObjGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReferenceId, CancellationToken cancel = default(CancellationToken))
        {
            // The "/Obj" segment selects the model file rather than the object's JSON description.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/References/{ReferenceId}/Obj";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReferenceId}", string.Format("{0}", ReferenceId));

            // Model files can be large. They are returned as a Stream so the caller decides
            // whether to buffer or copy them.
            return await m_restClient.GetStreamAsync(url_, cancel);
        }

        /// <summary>
        /// Get a list of ReportItem objects.
        /// </summary>
        /// <remarks>
        /// Gets all ReportItem objects for a given PieceBase or Workspace.
        /// </remarks>
        public async Task<List<ReportItem>> WorkspacesProjectsPiecesReportItemsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Report items for one piece.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ReportItems";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<ReportItem>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific ReportItem object.
        /// </summary>
        /// <remarks>
        /// Gets a specific ReportItem object with its details information.
        /// </remarks>
        public async Task<ReportItem> WorkspacesProjectsPiecesReportItemsReportItemIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReportItemId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Single report item lookup.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ReportItems/{ReportItemId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReportItemId}", string.Format("{0}", ReportItemId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<ReportItem>(url_, cancel);
        }

        /// <summary>
        /// Get a report image.
        /// </summary>
        /// <remarks>
        /// Gets an image from the given ReportItem. Only ReportItems of the types: Report, ControlView, and
        /// ReportItemSnapshot will have an image, if the image is unavailable a transparent image will be
        /// returned.
        /// </remarks>
        public async Task<Stream> WorkspacesProjectsPiecesReportItemsImageGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReportItemId, CancellationToken cancel = default(CancellationToken))
        {
            // Image bytes for a report item. The remarks describe which item types carry an image.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/ReportItems/{ReportItemId}/Image";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReportItemId}", string.Format("{0}", ReportItemId));

            // Returned unread. The caller owns the Stream.
            return await m_restClient.GetStreamAsync(url_, cancel);
        }

        /// <summary>
        /// Get a list of Report objects.
        /// </summary>
        /// <remarks>
        /// Gets all Report objects for a given PieceBase or Workspace.
        /// </remarks>
        public async Task<List<Report>> WorkspacesProjectsPiecesReportsGet(string WorkspaceId, string ProjectId, string PieceBaseId, string filter = null, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Reports for one piece.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/Reports";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("filter", filter, false),
                        new QueryParam ("fields", fields, false)
            });

            return await m_restClient.GetJsonAsync<List<Report>>(url_, cancel);
        }

        /// <summary>
        /// Get a specific Report object.
        /// </summary>
        /// <remarks>
        /// Gets a specific Report object with its details information.
        /// </remarks>
        public async Task<Report> WorkspacesProjectsPiecesReportsReportIdGet(string WorkspaceId, string ProjectId, string PieceBaseId, string ReportId, string fields = null, CancellationToken cancel = default(CancellationToken))
        {
            // Single report lookup, with fields only.
            var url_ = "Workspaces/{WorkspaceId}/Projects/{ProjectId}/Pieces/{PieceBaseId}/Reports/{ReportId}";
            url_ = url_.Replace("{WorkspaceId}", string.Format("{0}", WorkspaceId));
            url_ = url_.Replace("{ProjectId}", string.Format("{0}", ProjectId));
            url_ = url_.Replace("{PieceBaseId}", string.Format("{0}", PieceBaseId));
            url_ = url_.Replace("{ReportId}", string.Format("{0}", ReportId));
            url_ += IMOpenAPI.QueryParam.ConstructQuery(new QueryParam[] {
                        new QueryParam ("fields", fields, false)
            });

            // Awaiting here means a failed request surfaces when the caller awaits this method.
            return await m_restClient.GetJsonAsync<Report>(url_, cancel);
        }
    }
}
