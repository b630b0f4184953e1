/*
 * Builds and lazily expands the task pane's browse tree of inspection data: workspaces, projects,
 * pieces, piece templates, control views, measurement objects and report items. CreateTree wires
 * TreeNodeGenerator objects into a graph. In it, each generator's GetChildren delegate fetches one
 * level from DataSource, and NextGenerators lists the generators for the level below. The root
 * starts with a single loading placeholder child. ExpandNode later swaps such a placeholder for
 * the output of every next generator of the node's own generator, and stamps each child with the
 * generator that made it. Fetch failures become error nodes, log entries or empty lists, so
 * expansion yields nodes rather than exceptions. LangModel supplies every display string and must
 * be set before any node is built.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Resources;
using System.Threading.Tasks;
using LanroVel.Inspector;
using IMOpenAPI;

using PolyWorksObmeVo.Logic.Core;
using PolyWorksObmeVo.Polyworks;
using PolyWorksObmeVo.Controller.TaskPane;
using PWInspector.Common.Models;
using PolyWorksObmeVo.Util;

namespace PolyWorksObmeVo.Logic.UI.TaskPane
{
    /// <summary>
    /// Tree logic for the task pane. Data access goes through DataSource, and the pieces-limit flag
    /// goes to ActiveReportWorkbook, both inherited from LogicBase.
    /// </summary>
    public class TreeViewLogic : LogicBase
    {
        /// <summary>
        /// Localized names for folder, loading and error nodes; CreateLoadingNodes and the folder
        /// fetchers dereference it.
        /// </summary>
        private PolyworksTaskPanelLangModel LangModel { get; set; }

        /// <summary>
        /// Leaves LangModel null, so SetLangModel has to run before CreateTree or ExpandNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TreeViewLogic():base()
        {}

        public TreeViewLogic(IReportWorkbook wb):base(wb)
        {
            this.LangModel = new PolyworksTaskPanelLangModel();
        }

        public TreeViewLogic(IReportWorkbook wb, IReportWorkbook active):base(wb, active)
        {
            this.LangModel = new PolyworksTaskPanelLangModel();
        }

        /// <summary>
        /// Replaces the language model; nodes built afterwards use the new strings, while existing
        /// nodes keep their names.
        /// </summary>
        public void SetLangModel(PolyworksTaskPanelLangModel langModel)
        {
            this.LangModel = langModel;
        }

        /// <summary>
        /// Both error node types count as errors; ExpandNode uses this to keep error nodes from
        /// getting a loading placeholder.
        /// </summary>
        public bool IsErrorNode(TreeNodeObj.TreeNodeType type)
        {
            if (type == TreeNodeObj.TreeNodeType.GenericErrorNode)
            {
                return true;
            } else if (type == TreeNodeObj.TreeNodeType.RestApiErrorNode)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Fills a node's children on first expansion. Pass the node and the Context whose
        /// Workspace, Project and Piece the fetchers read.
        /// </summary>
        public async Task ExpandNode(TreeNodeObj node, Context ctx)
        {
            var newNodes = new List<TreeNodeObj>();
            // Only a node whose first child is the loading placeholder is fetched, so expanding an
            // already loaded node or a leaf does nothing.
            if (node.Children != null
                && node.Children.Count > 0
                && node.Children[0].Type == PWInspector.Common.Models.TreeNodeObj.TreeNodeType.LoadingNode)
            {
                // With no generator, newNodes stays empty and the placeholder is simply removed.
                if (node.Generator != null)
                {
                    TreeNodeGenerator currGen = node.Generator;

                    // Children are appended generator by generator in NextGenerators order. For a
                    // piece this gives control views, then objects, then report items.
                    foreach (var gen in currGen.NextGenerators)
                    {
                        // The parent's Id is the fetch key: a schema-type node with Id "Caliper"
                        // makes GetFeatureElements query schema type "Caliper". Generators are
                        // awaited one after another.
                        var children = await gen.GetChildren(node.Id, ctx);
                        foreach (var child in children)
                        {
                            // The child remembers its generator so its own expansion knows which
                            // NextGenerators to run.
                            child.Generator = gen;
                            // This overwrites whatever Children the fetcher set. A control view
                            // gets a placeholder from GetControlViews, but its generator has no
                            // next generators, so it ends with an empty list and shows as a leaf.
                            if (gen.NextGenerators != null && gen.NextGenerators.Count > 0
                                && !IsErrorNode(child.Type))
                            {
                                child.Children = CreateLoadingNodes();
                            }
                            else
                            {
                                child.Children = new List<TreeNodeObj>();
                            }

                            newNodes.Add(child);
                        }
                    }
                }
                // The placeholder list is replaced even when every fetch returned nothing, leaving
                // the node with no children.
                node.Children = newNodes;
            }
        }

        /// <summary>
        /// Builds the generator graph and returns a root named after dataSource, whose placeholder
        /// child triggers workspace loading on first expansion.
        /// </summary>
        public TreeNodeObj CreateTree(string dataSource)
        {
            // startNode has no GetChildren; it only holds the first level of next generators, and
            // the root's Id "Polyworks" is what GetWorkspaces receives.
            var startNode = new TreeNodeGenerator();
            var workspaceNode = new TreeNodeGenerator();
            var projectNode = new TreeNodeGenerator();
            var pieceNode = new TreeNodeGenerator();
            var pieceTemplateNode = new TreeNodeGenerator();
            var pieceTemplateItemNode = new TreeNodeGenerator();
            var controlViewFolderNode = new TreeNodeGenerator();
            var controlViewNode = new TreeNodeGenerator();
            var objectFolderNode = new TreeNodeGenerator();
            var featureNode = new TreeNodeGenerator();
            var featureElementNode = new TreeNodeGenerator();
            var allControlsNode = new TreeNodeGenerator();
            var reportItemsFolderNode = new TreeNodeGenerator();
            var reportItemsNode = new TreeNodeGenerator();

            // Each delegate takes the parent node's Id and the Context and returns that level's
            // nodes.
            workspaceNode.GetChildren = GetWorkspaces;
            projectNode.GetChildren = GetProjects;
            pieceNode.GetChildren = GetPieces;
            pieceTemplateNode.GetChildren = GetPieceTemplateFolder;
            pieceTemplateItemNode.GetChildren = GetPieceTemplateItems;
            controlViewFolderNode.GetChildren = GetControlViewFolder;
            controlViewNode.GetChildren = GetControlViews;
            objectFolderNode.GetChildren = GetObjectsFolder;
            featureNode.GetChildren = GetFeatures;
            featureElementNode.GetChildren = GetFeatureElements;
            allControlsNode.GetChildren = GetAllControlsFolder;
            reportItemsFolderNode.GetChildren = GetReportItemsFolder;
            reportItemsNode.GetChildren = GetReportItemsItems;

            // Generators without a NextGenerators list (control view, all controls, feature
            // element, report items) produce leaves, since ExpandNode checks for null.
            startNode.NextGenerators = new List<TreeNodeGenerator>
            {
                workspaceNode
            };

            workspaceNode.NextGenerators = new List<TreeNodeGenerator>
            {
                projectNode
            };
            // A project expands into its pieces followed by one piece-template folder, if
            // templates exist.
            projectNode.NextGenerators = new List<TreeNodeGenerator>
            {
                pieceNode,
                pieceTemplateNode
            };
            // Pieces and piece template items share the same three folder generators, so both
            // expand into the same folder layout.
            pieceNode.NextGenerators = new List<TreeNodeGenerator>
            {
                controlViewFolderNode,
                objectFolderNode,
                reportItemsFolderNode
            };
            // Template folder -> template items, so templates sit one level deeper than pieces.
            pieceTemplateNode.NextGenerators = new List<TreeNodeGenerator>
            {
                pieceTemplateItemNode
            };
            pieceTemplateItemNode.NextGenerators = new List<TreeNodeGenerator>
            {
                controlViewFolderNode,
                objectFolderNode,
                reportItemsFolderNode
            };

            // Inside the control view folder an "all controls" entry comes first, then one node
            // per control view.
            controlViewFolderNode.NextGenerators = new List<TreeNodeGenerator>
            {
                allControlsNode,
                controlViewNode
            };
            objectFolderNode.NextGenerators = new List<TreeNodeGenerator>
            {
                featureNode
            };
            featureNode.NextGenerators = new List<TreeNodeGenerator>
            {
                featureElementNode
            };

            reportItemsFolderNode.NextGenerators = new List<TreeNodeGenerator>
            {
               reportItemsNode
            };

            // The root carries startNode, so the first ExpandNode call runs GetWorkspaces.
            var topNode = new TreeNodeObj()
            {
                Id = "Polyworks",
                Name = dataSource,
                Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.RootNode,
                Generator = startNode,
                Children = CreateLoadingNodes()
            };

            return topNode;
        }

        /// <summary>
        /// Lists the measurement objects of one schema type; the type string is the Id of the
        /// schema-type node being expanded.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetFeatureElements(string type, Context context)
        {
            QueryFilters mof = new QueryFilters();
            QueryFields mqf = new QueryFields();
            var newNodes = new List<TreeNodeObj>();

            try
            {
                // Only identifying and schema fields are requested, passed as one comma-separated
                // string.
                var features = await DataSource.GetMeasurementObjects(
                        context.Workspace,
                        context.Project,
                        context.Piece,
                        mof.BySchemaType(type),
                        mqf.SelectedFields(new List<string> { "Id,Name,schemaType,SchemaTypeHierarchy" }));

                foreach (var feature in features)
                {
                    var node = new TreeNodeObj();
                    node.Id = feature.Id;
                    node.Name = feature.Name;
                    node.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ObjectDetailNode;
                    newNodes.Add(node);
                }

                // An empty result is routed through the catch block, which logs it and returns the
                // empty list, since a plain Exception is not a RestException.
                if (newNodes.Count == 0)
                    throw new Exception();

                return newNodes;
            }
            catch (Exception e)
            {
                // Nodes built before a failure are kept; a RestException appends an error node,
                // anything else is logged.
                return AddDefaultNodeError("Error GetFeatureElements standard exception", e, newNodes);
            }
        }
        
        /// <summary>
        /// Lists the report items of the context's piece; snapshots and tables get their own node
        /// types, and the item object is kept in Value.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetReportItemsItems(string snapshotName, Context ctx)
        {
            var newNodes = new List<TreeNodeObj>();
            try
            {
                // The query is scoped by ctx alone; the parent node Id passed in does not narrow
                // it.
                var reportItems = await DataSource.GetReportItems(
                    ctx.Workspace,
                    ctx.Project,
                    ctx.Piece);

                foreach (var reportItem in reportItems)
                {
                    var eventNode = new TreeNodeObj();
                    eventNode.Id = reportItem.Id;
                    eventNode.Value = reportItem;

                    if (reportItem is LanroVel.Inspector.ReportItemSnapshot)
                    {
                        var rIItem = (LanroVel.Inspector.ReportItemSnapshot)reportItem;
                        eventNode.Name = rIItem.Name;
                        eventNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.SnapshotNode;
                    }
                    else if (reportItem is LanroVel.Inspector.ReportItemTable)
                    {
                        var rIItem = (LanroVel.Inspector.ReportItemTable)reportItem;
                        eventNode.Name = rIItem.Name;
                        eventNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.TableNode;
                    }
                    // Items that are neither snapshots nor tables are still added, with Name and
                    // Type left at their defaults.
                    newNodes.Add(eventNode);
                }

                // No items is handled like GetFeatureElements: logged and returned as an empty
                // list.
                if (newNodes.Count == 0)
                    throw new Exception();

                return newNodes;
            }
            catch (Exception e)
            {
                return AddDefaultNodeError("Error getting report items standard exception", e, newNodes);
            }
        }

        /// <summary>
        /// Runs the synchronous builder on the thread pool so it fits the async generator delegate
        /// signature.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetAllControlsFolder(string controlviewname, Context ctx)
        {
            return await Task.Run(() =>
            {
                return GetAllControlsFolder_(controlviewname, ctx);
            });
        }

        /// <summary>
        /// Returns exactly one "all controls" node whose Id copies the parent's Id. Under the
        /// control view folder that is "ControlViewFolder".
        /// </summary>
        private List<TreeNodeObj> GetAllControlsFolder_(string controlviewname, Context 
            ctx)
        {
            var newNodes = new List<TreeNodeObj>();
            var allControlsNode = new TreeNodeObj()
            {
                Id = controlviewname,
                Name = LangModel.TreeViewNode_AllControls,
                Type = TreeNodeObj.TreeNodeType.AllControlsFolder,
            };
            newNodes.Add(allControlsNode);

            return newNodes;
        }

        /// <summary>
        /// Groups every measurement object of the piece by schema category and returns one node per
        /// category, in a fixed order; each node's Id is the category that GetFeatureElements later
        /// queries.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetFeatures(string pieceName, Context context)
        {
            var newNodes = new List<TreeNodeObj>();
            QueryFields mqf = new QueryFields();
            try
            {
                // Passing null as the filter fetches all objects, with only the name and schema
                // fields.
                var features = await DataSource.GetMeasurementObjects(
                    context.Workspace, context.Project, context.Piece,
                    null,
                    mqf.SelectedFields(new List<string> { "Name,schemaType,SchemaTypeHierarchy" }));

               // Ordered list of groups keyed by category, searched linearly below instead of
               // using a dictionary.
               var objectsDict = new List<FeaturesPerSchemaTypeHierarchy>();
                
                bool found = false;
                int i = 0;
                foreach (var featureObj in features)
                {
                    found = false;
                    i = 0;
                    // Linear search for an existing group of this object's category; it stops at
                    // the first match.
                    while (!found && i < objectsDict.Count)
                    {
                        // The category is the third entry from the end of SchemaTypeHierarchy:
                        // with 5 entries it is index 2. With fewer than 3 entries the index
                        // throws, and the catch handles the whole call.
                        if (objectsDict[i].Type == featureObj.SchemaTypeHierarchy[featureObj.SchemaTypeHierarchy.Count - 3])
                        {
                            objectsDict[i].ListObjects.Add(featureObj);
                            found = true;
                        }
                        i++;
                    }

                    if(!found)
                    {
                        objectsDict.Add(new FeaturesPerSchemaTypeHierarchy(featureObj.SchemaTypeHierarchy[featureObj.SchemaTypeHierarchy.Count - 3], featureObj));
                    }
                }
                
                // SortedSchema keeps only the eight known categories, so objects of any other
                // category get no node.
                foreach (var objectsPerType in SortedSchema(objectsDict))
                {
                    var objectNode = new TreeNodeObj();
                    objectNode.Id = objectsPerType.Type;
                    objectNode.Name = GetObjectNodeString(objectsPerType.Type);
                    objectNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ObjectTypeNode;
                    newNodes.Add(objectNode);
                    
                }
                
                // The check is on groups, not nodes: if every group has an unknown category, no
                // exception is raised and an empty list is returned. No objects at all is logged
                // as an error.
                if (objectsDict.Count == 0)
                    throw new Exception();

                objectsDict = null;

                return newNodes;
            }
            catch (Exception e)
            {
                return AddDefaultNodeError("Error getting features standard exception", e, newNodes);
            }
        }

        /// <summary>
        /// Reorders groups into the fixed category order and drops groups whose Type is not listed.
        /// For example, [Caliper, Feature, Other] becomes [Feature, Caliper].
        /// </summary>
        private List<FeaturesPerSchemaTypeHierarchy> SortedSchema(List<FeaturesPerSchemaTypeHierarchy> oldSchema)
        {
            List<FeaturesPerSchemaTypeHierarchy> sortedSchema = new List<FeaturesPerSchemaTypeHierarchy>();
            // This array fixes both the display order and the set of categories that can appear.
            string[] schemaNames = { "Feature", "CrossSection", "ComparisonPoint", "Caliper", "Airfoil", "FlushGap", "Profile", "CustomMeasurement" };

            // The outer loop walks the names, so the result follows name order; break takes only
            // the first group per name.
            for (int j=0; j< schemaNames.Length; j++)
            {
                for (int k = 0; k < oldSchema.Count; k++)
                {
                    if (schemaNames[j] == oldSchema[k].Type)
                    {
                        sortedSchema.Add(oldSchema[k]);
                        break;
                    }
                }
            }

            return sortedSchema;
        }

        /// <summary>
        /// Maps a category to its localized plural label.
        /// </summary>
        private string GetObjectNodeString(string objectType)
        {
            switch (objectType)
            {
                case "CrossSection":
                    return LangModel.TreeViewNode_CrossSections;
                case "Airfoil":
                    return LangModel.TreeViewNode_Airfoils;
                case "FlushGap":
                    return LangModel.TreeViewNode_FlushGap;
                case "Profile":
                    return LangModel.TreeViewNode_Profile;
                case "Feature":
                    return LangModel.TreeViewNode_Features;
                case "CustomMeasurement":
                    return LangModel.TreeViewNode_CustomMeasurements;
                case "ComparisonPoint":
                    return LangModel.TreeViewNode_ComparisonPoints;
                case "Caliper":
                    return LangModel.TreeViewNode_Calipers;
                // Unreachable from GetFeatures, since SortedSchema only passes the eight names
                // that have cases above.
                default:
                    return objectType;
            }
        }

        /// <summary>
        /// One node per control view in the context's piece; the Id is the control view's Id.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetControlViews(string
            pieceName, Context context)
        {
            var newNodes = new List<TreeNodeObj>();
            try
            {
                var controlviews = await DataSource.GetControlViews(
                    context.Workspace,
                    context.Project,
                    context.Piece,
                    null,
                    null);

                foreach (var controlview in controlviews)
                {
                    var tablenode = new TreeNodeObj();
                    tablenode.Id = controlview.Id;
                    tablenode.Name = controlview.Name;
                    tablenode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ControlViewNode;
                    tablenode.Children = CreateLoadingNodes();
                    newNodes.Add(tablenode);
                }
                
                return newNodes;
            }
            catch (IMOpenAPI.RestException)
            {
                return newNodes;
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error getting controlviews standard exception", ex);
                return newNodes;
            }
        }

        /// <summary>
        /// Always returns the single control view folder node, without querying whether control
        /// views exist.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetControlViewFolder(string pieceName, Context context)
        {
            var loadingChildren = CreateLoadingNodes();
            // Awaits an already completed task, so the method continues without yielding.
            await Task.Delay(0);

            var newNodes = new List<TreeNodeObj>();
            var controlViewFolderNode = new TreeNodeObj()
            {
                Id = "ControlViewFolder",
                Name = LangModel.TreeViewNode_ControlViews,
                Type = TreeNodeObj.TreeNodeType.ControlViewFolder,
                Children = loadingChildren
            };
            newNodes.Add(controlViewFolderNode);

            return newNodes;
        }

        /// <summary>
        /// Returns the "Objects" folder only when the piece has at least one measurement object;
        /// otherwise the piece shows no such folder.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetObjectsFolder(string pieceName, Context context)
        {
            var loadingChildren = CreateLoadingNodes();
            await Task.Delay(0);
            // An extra full query just to test for existence; any failure counts as "no objects".
            var anyTable = await AsyncGetFeatures(context.Workspace, context.Project, context.Piece);

            // The folder uses the same node type as the per-category nodes GetFeatures builds
            // beneath it.
            if (anyTable)
            {
                var newNodes = new List<TreeNodeObj>();
                var objectFolderNode = new TreeNodeObj()
                {
                    Id = "ObjectFolder",
                    Name = LangModel.TreeViewNode_Objects,
                    Type = TreeNodeObj.TreeNodeType.ObjectTypeNode,
                    Children = loadingChildren
                };
                newNodes.Add(objectFolderNode);

                return newNodes;
            }
            else
            {
                return new List<TreeNodeObj>();
            }
        }

        /// <summary>
        /// Returns the report items folder only when the piece has at least one report item,
        /// checked with an extra query.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetReportItemsFolder(string pieceName, Context context)
        {
            await Task.Delay(0);
            var anyReportingItem = await AsyncGetReportItems(context.Workspace, context.Project, context.Piece);

            if (anyReportingItem)
            {
                var newNodes = new List<TreeNodeObj>();
                var reportItemsFolderNode = new TreeNodeObj()
                {
                    Id = "ReportItems",
                    Name = LangModel.TreeViewNode_ReportItems,
                    Type = TreeNodeObj.TreeNodeType.ReportItemsFolder,
                    Children = CreateLoadingNodes()
                };
                newNodes.Add(reportItemsFolderNode);

                return newNodes;
            }
            else
            {
                return new List<TreeNodeObj>();
            }
        }

        /// <summary>
        /// Shows the template folder only if fetching template items yields at least one node.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetPieceTemplateFolder(string id, Context ctx)
        {
            // The items are fetched here only to count them and are fetched again when the folder
            // expands.
            var templates = await GetPieceTemplateItems("", ctx);
            // A REST failure adds an error node, giving Count 1, so the folder still appears and
            // shows that error when expanded; other failures give 0 and hide it.
            if (templates.Count == 0)
            {
                return new List<TreeNodeObj>();
            }
            var pieceTemplates = CreateLoadingNodes();
            var newNodes = new List<TreeNodeObj>();
            var pieceTemplateNode = new TreeNodeObj()
            {
                Id = "PieceTemplateFolder",
                Name = LangModel.TreeViewNode_PieceTemplate,
                Type = TreeNodeObj.TreeNodeType.PieceTemplateFolder,
                Value = null,
                Children = pieceTemplates
            };
            newNodes.Add(pieceTemplateNode);

            return newNodes;
        }

        /// <summary>
        /// One node per piece template of the context's workspace and project, with the template
        /// object in Value.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetPieceTemplateItems(
        string projectName, Context context)
        {
            var newNodes = new List<TreeNodeObj>();
            try
            {
                var pieceTemplates = await DataSource.GetPieceTemplates(context.Workspace, context.Project);

                foreach (var pieceTemplate in pieceTemplates)
                {
                    TreeNodeObj pieceTemplateNode = new TreeNodeObj();
                    pieceTemplateNode.Id = pieceTemplate.Id;
                    pieceTemplateNode.Name = pieceTemplate.Name;
                    pieceTemplateNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceTemplateItem;
                    pieceTemplateNode.Value = pieceTemplate;
                    pieceTemplateNode.Children = CreateLoadingNodes();
                    newNodes.Add(pieceTemplateNode);
                }

                return newNodes;
            }
            catch (Exception e)
            {
                return AddDefaultNodeError("Error getting piece templates standard exception", e, newNodes);
            }
        }

        /// <summary>
        /// Lists the pieces of the context's project, with the piece object in Value, and flags the
        /// active workbook when the count reaches the limit.
        /// </summary>
        public async Task<List<TreeNodeObj>> GetPieces(string projectName, Context context)
        {
            var newNodes = new List<TreeNodeObj>();

            try
            {
                var pieces = await DataSource.GetPieces(context.Workspace, context.Project, null, null);

                try
                {
                    // The flag is true at 1000 or more pieces: 999 gives false, 1000 gives true.
                    // Any failure setting it is ignored so the pieces still load.
                    ActiveReportWorkbook.PiecesOutOfRange = (pieces.Count < 1000) ? false : true;
                }
                catch
                {
                    //No Log
                    //nothing to do
                }

                // Every piece is listed even when the flag is set.
                foreach (var p in pieces)
                {
                    var pieceNode = new TreeNodeObj();
                    pieceNode.Id = p.Id;
                    pieceNode.Name = p.PieceName;
                    pieceNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.PieceNode;
                    pieceNode.Value = p;
                    pieceNode.Children = CreateLoadingNodes();
                    newNodes.Add(pieceNode);
                }
                return newNodes;
            }
            catch (IMOpenAPI.RestException)
            {
                /*nothing to do*/
                return newNodes;
            }
            catch (Exception ex)
            {
                Log.LogEntry("Error getting pieces standard exception", ex);
                return newNodes;
            }
        }

        /// <summary>
        /// One node per active project of the context's workspace, with the project object in
        /// Value.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetProjects(string name, Context context)
        {
            var newNodes = new List<TreeNodeObj>();
            try
            {
                var projects = await DataSource.GetActiveProjects(context.Workspace, null, null);

                foreach (var project in projects)
                {
                    var projectNode = new TreeNodeObj();
                    projectNode.Id = project.Id;
                    projectNode.Name = project.Name;
                    projectNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.ProjectNode;
                    projectNode.Value = project;
                    projectNode.Children = CreateLoadingNodes();
                    newNodes.Add(projectNode);
                }

                return newNodes;
            }
            catch (Exception e)
            {
                return AddDefaultNodeError("Error getting projects standard exception", e, newNodes);
            }
        }

        /// <summary>
        /// Lists all workspaces. Unlike pieces and projects, no object is stored in Value.
        /// </summary>
        private async Task<List<TreeNodeObj>> GetWorkspaces(string id, Context ctx)
        {
            var newNodes = new List<TreeNodeObj>();
            try
            {
                var wspaces = await DataSource.GetWorkspaces(null, null);

                foreach (var wspace in wspaces)
                {
                    var wsNode = new TreeNodeObj();
                    wsNode.Id = wspace.Id;
                    wsNode.Name = wspace.Name;
                    wsNode.Type = PWInspector.Common.Models.TreeNodeObj.TreeNodeType.WorkspaceNode;
                    wsNode.Children = CreateLoadingNodes();
                    newNodes.Add(wsNode);
                }
                return newNodes;
            }
            catch (Exception e)
            {
                return AddDefaultNodeError("Error getting workspaces standard exception", e, newNodes);
            }
        }

        /// <summary>
        /// Probes the data source by fetching workspaces and discards the result; any failure
        /// reaches the caller, so completing normally means the fetch succeeded.
        /// </summary>
        public async Task GetStableWorkspace()
        {
            try
            {
                await DataSource.GetWorkspaces(null, null);
            }
            catch (RestException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True only when the query succeeds and returns at least one measurement object; an
        /// exception or an empty result gives false.
        /// </summary>
        private async Task<bool> AsyncGetFeatures(
            string workspace,
            string project,
            string piece)
        {
            try
            {
                var measurementObjects = await DataSource.GetMeasurementObjects(
                    workspace, project, piece, null, null);
                if (measurementObjects.Count > 0)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Same existence test as AsyncGetFeatures, applied to report items.
        /// </summary>
        private async Task<bool> AsyncGetReportItems(string workspace, string project, string piece)
        {
            try
            {
                var reportItems = await DataSource.GetReportItems(workspace, project, piece);
                if (reportItems.Count > 0)
                    return true;
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh one-element list holding the loading placeholder. ExpandNode recognizes
        /// it by the LoadingNode type of the first child, so a fresh list per node keeps nodes from
        /// sharing child lists.
        /// </summary>
        private List<PWInspector.Common.Models.TreeNodeObj> CreateLoadingNodes()
        {
            var loadingChildren = new List<TreeNodeObj>();
            var loadingNode = new TreeNodeObj() {
                Id = "0",
                Type =
                    PWInspector.Common.Models.TreeNodeObj.TreeNodeType.LoadingNode,
                Name = LangModel.LoadingTreeViewMessage
            };
            loadingChildren.Add(loadingNode);
            return loadingChildren;
        }

        /// <summary>
        /// Shared failure handling for the fetchers: a RestException appends an error node without
        /// logging, while any other exception is logged and leaves the list unchanged. The same
        /// list instance is returned.
        /// </summary>
        private List<PWInspector.Common.Models.TreeNodeObj> AddDefaultNodeError(
            string logMsg, Exception e, List<PWInspector.Common.Models.TreeNodeObj> nodes)
        {
            if (e is RestException)
            {
                nodes.Add(CreateRestExceptionNode((RestException)e));
            }
            else
            {
                Log.LogEntry(logMsg, e);
            }
            return nodes;
        }

        /// <summary>
        /// Chooses the error node for a REST failure from the data source's unstable-state check.
        /// </summary>
        private PWInspector.Common.Models.TreeNodeObj CreateRestExceptionNode(RestException ex)
        {
            string tooltipMsg;
            // In the unstable state the node shows the localized error text, keeps the edit-mode
            // message in Value and is typed RestApiErrorNode, which IsErrorNode recognizes.
            if (GetRestAPIMsg(ex, out tooltipMsg))
            {
                return new TreeNodeObj()
                {
                    Name = LangModel.ErrorTreeViewMessage,
                    Value = LangModel.InspectorEditModeMessage,
                    Type = TreeNodeObj.TreeNodeType.RestApiErrorNode
                };
            }
            // Any other REST failure gets a node built by the TreeNodeObj string constructor.
            return new TreeNodeObj("RestAPIError");
        }

        /// <summary>
        /// Delegates to the data source, which decides whether the exception marks an unstable
        /// state and outputs a message.
        /// </summary>
        private bool GetRestAPIMsg(RestException ex, out string tooltipMsg)
        {
            return DataSource.IsUnstableStateException(ex, out tooltipMsg);
        }
    }
}
