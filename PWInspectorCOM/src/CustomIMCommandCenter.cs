/*
 * Wraps a running inspection module's command center so that a workspace, project and piece can be
 * opened through a script. The three-string constructor asks the workspace manager for a running
 * inspect module, then creates a command center from that module's current project and stores it
 * in imCommandCenter_. The injected constructor takes these objects ready-made. InitInspector and
 * StartNewInstance use a module from the factory instead of a running one. ScriptExecuteFromBuffer
 * returns -1 whenever no command center was obtained.
 */
using IMInspectLib;
using System;
using System.Collections.Generic;
using IMWorkspaceManagerLib;
using PWInspectorCOM.Factory;
using System.Diagnostics.CodeAnalysis;
using IIMCommandCenter = IMInspectLib.IIMCommandCenter;

namespace PWInspectorCOM
{
    public class CustomIMCommandCenter : ICustomIMCommandCenter, IFactoryICustomIMCommandCenter
    {

        [ExcludeFromCodeCoverage]
        public CustomIMCommandCenter() 
        {
            // The parameterless form only sets the factory, so no module or command center exists
            // until StartNewInstance, or InitInspector followed by BuildFromInspectorProj,
            // supplies one.
            IMFactory = new global::PWInspectorCOM.Factory.IMFactory();
        }

        [ExcludeFromCodeCoverage]
        public CustomIMCommandCenter(string workspace, string project, string piece) 
        {
            this.workspace = workspace;
            this.project = project;
            this.piece = piece;
            IMFactory = new global::PWInspectorCOM.Factory.IMFactory();

            // Order matters: BuildFromInspectorProj returns false unless GetInspectorInstance has
            // already stored a module in m_imInspect. Both results are discarded, so a failure
            // here leaves imCommandCenter_ null.
            GetInspectorInstance(out localInspector);
            BuildFromInspectorProj();
        }

        private IIMFactory IMFactory { get; set; }
        private string workspace;
        private string project;
        private string piece;
        Inspector localInspector;
        IMInspect m_imInspect;
        IIMCommandCenter imCommandCenter_;
        private List<ReturnInstance> listInstances;

        public ICustomIMCommandCenter Create()
        {
            return new CustomIMCommandCenter();
        }

        public ICustomIMCommandCenter Create(string workspace, string project, string piece)
        {
            return new CustomIMCommandCenter(workspace, project, piece);
        }

        public bool BuildFromInspectorProj()
        {
            return this.BuildFromInspectorProject();
        }

        /// <summary>
        /// Runs no discovery, and workspace, project and piece stay null. String concatenation
        /// turns null into empty text, so a script built later reads OPEN_PROJECT_IN_PWK("" ,
        /// "","").
        /// </summary>
        public CustomIMCommandCenter(IMInspect imInspect, IIMCommandCenter imCommandCenter, IIMFactory imFactory)
        {
            m_imInspect = imInspect;
            imCommandCenter_ = imCommandCenter;
            IMFactory = imFactory;
        }

        public int ScriptExecuteFromBuffer(string command, string parameter)
        {
            if (imCommandCenter_ != null)
            {
                // Sends a fixed two-line script built from the stored fields. For workspace W,
                // project P and piece X, the second line is FILE OPEN_PROJECT_IN_PWK("W" ,
                // "P","X").
                return imCommandCenter_.ScriptExecuteFromBuffer("version \"5.0\"\n"
                + "FILE OPEN_PROJECT_IN_PWK(\"" + this.workspace + "\" , \"" + this.project + "\",\"" + this.piece + "\")", "");
            }

            return -1;
        }

        internal bool GetInspectorInstance(out Inspector localInspector)
        {
            listInstances = new List<ReturnInstance>();

            try
            {
                localInspector = new Inspector();

                IIMWorkspaceManager2 oIMWorkspaceManager;

                oIMWorkspaceManager = IMFactory.CreateWorkspaceManager();


                Array array1, array2;
                // Fills two parallel arrays for running inspect modules. array1 is read as names
                // and array2 as the GUID strings. If either is not a string[], the as-cast gives
                // null, GetLength throws, and the catch turns that into false.
                oIMWorkspaceManager.RunningModulesGet(EPWModuleTypes.E_PW_MODULE_TYPE_IMINSPECT, out array1, out array2);

                if (array1 != null && array2 != null)
                {
                    var names = array1 as string[];
                    var values = array2 as string[];

                    if (names.GetLength(0) >= 1)
                    {
                        string sName = names[0] as string;

                        if (values.GetLength(0) >= 1)
                        {
                            //  get the GUIDs
                            foreach (string sValue in values)
                            {
                                if (sName != null && sValue != null)
                                {
                                    // Only names[0] is used, and each pass overwrites m_imInspect,
                                    // so the last GUID decides the result: values {g1, g2} leave
                                    // the module for g2. A null name or GUID falls back to a
                                    // factory-made module.
                                    m_imInspect = oIMWorkspaceManager.ModuleGet(sName, sValue) as IMInspect;
                                }
                                else
                                {
                                    m_imInspect = IMFactory.CreateIMInspect();
                                }
                            }
                        }
                    }
                }

                oIMWorkspaceManager = null;

                // Empty arrays skip the assignments, leaving m_imInspect at its earlier value,
                // which is null on a fresh object.
                return m_imInspect != null;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                localInspector = null;
                return false;
            }

        }

        private bool BuildFromInspectorProject()
        {
            try
            {
                if (m_imInspect == null)
                {
                    return false;
                }

                IIMInspectProject m_imProject = null;
                try
                {
                    m_imInspect.ProjectGetCurrent(out m_imProject);
                }
                catch (System.Runtime.InteropServices.COMException e)
                {
                    throw e;
                }
                
                if (m_imProject == null)
                {
                    return false;
                }

                IIMCommandCenter tempCommandCenter;
                // The command center comes from the module's current project, so a module with no
                // open project yields none and the method returns false.
                m_imProject.CommandCenterCreate(out tempCommandCenter);

                if (tempCommandCenter == null)
                {
                    m_imProject = null;
                    return false;
                }
                else
                {
                    imCommandCenter_ = tempCommandCenter;
                }

                tempCommandCenter = null;
                m_imProject = null;
                
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            
            
        }

        /// <summary>
        /// Only swaps in a factory-made module and always reports true. imCommandCenter_ is
        /// unchanged until a command center is built from it.
        /// </summary>
        public bool InitInspector()
        {
            m_imInspect = IMFactory.CreateIMInspect();
            return true;
        }

        public bool StartNewInstance()
        {
            // Always uses a factory-made module, then repeats the project-to-command-center steps
            // of BuildFromInspectorProject inline, replacing imCommandCenter_ only when creation
            // succeeds.
            m_imInspect = IMFactory.CreateIMInspect();

            IIMInspectProject m_imProject = null;
            try
            {
                m_imInspect.ProjectGetCurrent(out m_imProject);
            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw e;
            }
           

            if (m_imProject == null)
            {
                return false;
            }

            IIMCommandCenter tempCommandCenter;
            m_imProject.CommandCenterCreate(out tempCommandCenter);

            if (tempCommandCenter == null)
            {
                m_imProject = null;
                return false;
            }
            else
            {
                imCommandCenter_ = tempCommandCenter;
            }

            return true;
        }
    }
}
