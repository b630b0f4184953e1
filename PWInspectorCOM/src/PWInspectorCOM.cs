/*
 * Runs an interactive console menu that drives InspectorCOM operations and, under "T", a submenu
 * of InspectorCOM_Test editing operations. Each pass of the main loop clears the screen, prints
 * the menu and reads a choice. It then creates fresh InspectorCOM and Inspector objects, prompts
 * for the strings the chosen operation needs, calls it and prints a success or failure line. Most
 * operations sit in try blocks that print the exception message. The test submenu keeps one
 * InspectorCOM_Test across its choices until "R" is entered, and most choices end with a wait for
 * Enter so the output can be read before the next clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PWInspectorCOM
{
    /// <summary>
    /// Keeps this interactive driver out of code-coverage figures; it needs a person at the
    /// keyboard and has no return path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PWInspectorCOM
    {
        /// <summary>
        /// The outer while(true) has no break, so Main never returns on its own and the process
        /// ends only when closed from outside.
        /// </summary>
        static void Main()
        {
            string option = "";
            InspectorCOM inspectorCOM = new InspectorCOM();
            Inspector inspector = new Inspector();

            // Created here and again on each entry to the test submenu, so submenu calls share one
            // object only within a single visit.
            InspectorCOM_Test TestInspectorCOM = new InspectorCOM_Test();

            while (true)
            {
                // Because the screen is cleared first, the previous result is visible only during
                // the pause at the end of the loop.
                Console.Clear();
                ShowMainOptions();
                option = Console.ReadLine();
                // Replaced at the top of every pass, so each main-menu choice talks to a brand new
                // InspectorCOM and nothing from one choice's object reaches the next.
                inspectorCOM = new InspectorCOM();
                inspector = new Inspector();
                // Choices are matched as exact strings: "1" selects Startup, but " 1" or "1 " fall
                // through to default.
                switch (option)
                {
                    case "1":
                        // Startup is called on the fresh object and only its boolean result is
                        // printed.
                        if (inspectorCOM.Startup())
                        {
                            Console.WriteLine("Started");
                        }
                        else
                        {
                            Console.WriteLine("Couldn't Start");
                        }

                        break;
                    case "2":
                        Console.WriteLine("Workspace:");
                        string setInstanceWorkspace = Console.ReadLine();
                        Console.WriteLine("Project:");
                        string setInstanceProject = Console.ReadLine();
                        Console.WriteLine("PieceName:");
                        // The three inputs are passed exactly as typed, with no trimming or empty
                        // check here.
                        string setInstancePiece = Console.ReadLine();

                        try
                        {
                            // The fourth argument is fixed at false for every call made from this
                            // menu.
                            if (inspectorCOM.SetActivePiece(setInstanceWorkspace, setInstanceProject, setInstancePiece, false))
                            {
                                Console.WriteLine(" Piece changed ");
                            }
                            else
                            {
                                Console.WriteLine(" Piece wasn't changed ");
                            }
                        }
                        catch (Exception e)
                        {
                            // Console.Write leaves the cursor on the same line, so the pause's
                            // ReadLine follows directly after the message.
                            Console.Write("Exception " + e.Message);
                        }

                        break;
                    case "3":
                        try
                        {
                            // A null list would make the Count check throw, and the catch below
                            // would print that exception's message instead of the empty-list
                            // notice.
                            List<ReturnInstance> listInstances = inspectorCOM.GetInspectorReviewerInstances();

                            // An empty list prints this notice, and the foreach then runs zero
                            // times.
                            if (listInstances.Count == 0)
                            {
                                Console.WriteLine("There are no instances");
                            }

                            foreach (ReturnInstance instance in listInstances)
                            {
                                // For workspace W and project P, each entry prints as " Instance
                                // w[W] p[P]".
                                Console.WriteLine(" Instance w[" + instance.WorkspaceName + "] p[" + instance.ProjectName + "]");
                            }
                        }
                        catch (Exception e)
                        {
                            Console.Write("Exception " + e.Message);
                        }

                        break;
                    case "4":
                        Console.WriteLine("Workspace:");
                        string instanceWorkspace = Console.ReadLine();
                        Console.WriteLine("Project:");
                        string project = Console.ReadLine();

                        try
                        {
                            // The instance is picked by workspace and project only; a null result
                            // is reported using the names the user typed.
                            ReturnInstance returnInstance = inspectorCOM.StartRESTServerInInstance(instanceWorkspace, project);

                            if (returnInstance != null)
                            {
                                // The port shown is whatever the returned instance reports, e.g. "
                                // Instance w[W] p[P] Running on Port: 8080" when Port is 8080.
                                Console.WriteLine(" Instance w[" + returnInstance.WorkspaceName + "] p[" + returnInstance.ProjectName + "] Running on Port: " + returnInstance.Port);
                            }
                            else
                            {
                                Console.WriteLine(" Instance w[" + instanceWorkspace + "] p[" + project + "] Wasn't found");
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Exception when starting rest API " + e.Message);
                        }

                        break;
                    case "5":

                        try
                        {
                            // No prompts here: each entry in the returned list is printed with its
                            // port, and an empty list prints nothing.
                            List<ReturnInstance> listinstances = inspectorCOM.StartRESTServerInAllInstances();

                            foreach (ReturnInstance instance in listinstances)
                            {
                                Console.WriteLine(" Instance w[" + instance.WorkspaceName + "] p[" + instance.ProjectName + "] Running on Port: " + instance.Port);
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Exception when starting rest API " + e.Message);
                        }

                        break;
                    // This prompt asks for a full workspace path, whereas option 2 asks only for
                    // "Workspace".
                    case "6":
                        Console.WriteLine("Workspace (full path):");
                        string loadProjectWorkspace = Console.ReadLine();
                        Console.WriteLine("ProjectName:");
                        string loadProjectProject = Console.ReadLine();
                        Console.WriteLine("pieceName:");
                        string loadInstancePieceName = Console.ReadLine();
                        try
                        {
                            // LoadProject and option 7's LaunchInstance take the same three inputs
                            // and print the same success and failure text, so the output alone
                            // does not show which one ran.
                            if (inspectorCOM.LoadProject(loadProjectWorkspace, loadProjectProject, loadInstancePieceName))
                            {
                                Console.WriteLine("Project Loaded successfull");
                            }
                            else
                            {
                                Console.WriteLine("Project wasn´t loaded");
                            }
                        }
                        catch (Exception)
                        {
                            // This catch drops the exception object, so only a fixed message is
                            // shown.
                            Console.WriteLine("Exception when Loading project");
                        }
                        break;
                    case "7":
                        Console.WriteLine("Workspace (full path):");
                        string launchInstanceWorkspace = Console.ReadLine();
                        Console.WriteLine("ProjectName:");
                        string launchInstanceProjectName = Console.ReadLine();
                        Console.WriteLine("pieceName:");
                        string launchInstancePieceName = Console.ReadLine();

                        try
                        {
                            if (inspectorCOM.LaunchInstance(launchInstanceWorkspace, launchInstanceProjectName, launchInstancePieceName))
                            {
                                Console.WriteLine("Project Loaded successfull");

                            }
                            else
                            {
                                Console.WriteLine("Project wasn´t loaded");
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Exception when launching instance " + e.Message);

                        }
                        break;
                    case "8":
                        string controlViewName = string.Empty;
                        string newAxisPose = string.Empty;
                        Console.WriteLine("Workspace (full path):");
                        string updateSnapshotWorkspace = Console.ReadLine();
                        Console.WriteLine("ProjectName:");
                        string projectName = Console.ReadLine();
                        Console.WriteLine("Control View Name:");
                        controlViewName = Console.ReadLine();
                        Console.WriteLine("New Axis Pose:");
                        newAxisPose = Console.ReadLine();

                        try
                        {
                            // The pose is passed as the raw text entered; no format is checked
                            // here.
                            if (inspectorCOM.UpdateCVSnapShot(updateSnapshotWorkspace, projectName, controlViewName, newAxisPose))
                            {
                                Console.WriteLine("SnapShot Updated successfully");
                            }
                            else
                            {
                                Console.WriteLine("SnapShot Updated Unsuccessfully");
                            }
                        }
                        catch (Exception e)
                        {
                            // The message is appended with no separator, so it runs straight on
                            // after "snapshot".
                            Console.WriteLine("Exception when updating snapshot" + e.Message);
                        }

                        break;
                    case "9":
                        Console.WriteLine("Workspace (full path):");
                        string openSpecificProjectInReviewerWorkspace = Console.ReadLine();
                        Console.WriteLine("ProjectName:");
                        string openSpecificProjectInReviewerProjectName = Console.ReadLine();

                        try
                        {
                            // Only workspace and project are asked for; no piece name is passed.
                            if (inspectorCOM.OpenSpecificProjectInReviewer(openSpecificProjectInReviewerWorkspace, openSpecificProjectInReviewerProjectName))
                            {
                                Console.WriteLine("Project opened succesfully");
                            }
                            else
                            {
                                Console.WriteLine("Project opened unsuccessfully");
                            }
                        }
                        catch (Exception e)
                        {
                            // As in option 8, the exception text follows the fixed message with no
                            // space.
                            Console.WriteLine("Exception when opening project in Reviewer" + e.Message);
                        }

                        break;

                    // Enters a nested loop that runs until "R" is entered; the outer switch
                    // resumes only after it exits.
                    case "T":
                        // A new test object per visit, so state held by the previous one is
                        // dropped. Choices within this visit all go to this one object, so
                        // EditMode, the property changes and Save act on shared state.
                        TestInspectorCOM = new InspectorCOM_Test();
                        Console.Clear();
                        ShowTestOptions();
                        option = Console.ReadLine();

                        // The first choice is read before the loop, so entering "R" straight away
                        // skips every test action and its pause.
                        while (option != "R")
                        {
                            switch (option)
                            {
                                case "1":
                                    try
                                    {
                                        if (TestInspectorCOM.EditMode())
                                        {
                                            Console.WriteLine("Mode active successfull");
                                        }
                                        else
                                        {
                                            Console.WriteLine("Couldn't activate mode");
                                        }

                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine("Exception when launching instance " + e.Message);
                                    }
                                    break;
                                case "2":

                                    // propName and newValue2 are declared in this case but scoped
                                    // to the whole switch block, which is why case 2.1 can reuse
                                    // them after assigning them.
                                    string propName = string.Empty;
                                    string newValue2 = string.Empty;
                                    Console.WriteLine("Project Property [Possible values: \"Organization\", \"Customer Name\", \"Production Order\", \"Part Number\", \"Part Name\", \"Part Drawing Number\"] :");
                                    propName = Console.ReadLine();
                                    Console.WriteLine("New value:");
                                    newValue2 = Console.ReadLine();

                                    // The two-argument overload gets no workspace or project from
                                    // this menu; case 2.1 passes both explicitly in front of the
                                    // same two values.
                                    if (TestInspectorCOM.ChangeProjectProp(propName, newValue2))
                                    {
                                        Console.WriteLine("Property updated ");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Property wasn´t updated");
                                    }
                                    break;
                                case "2.1":
                                    Console.WriteLine("Workspace (full path):");
                                    // w and p are declared here and reused by cases 3.1 and 4.1,
                                    // which only assign them. C# still requires each section to
                                    // assign them before use, since another section's assignment
                                    // does not count.
                                    String w = Console.ReadLine();
                                    Console.WriteLine("ProjectName:");
                                    String p = Console.ReadLine();
                                    propName = string.Empty;
                                    newValue2 = string.Empty;
                                    Console.WriteLine("Project Property [Possible values: \"Organization\", \"Customer Name\", \"Production Order\", \"Part Number\", \"Part Name\", \"Part Drawing Number\"] :");
                                    propName = Console.ReadLine();
                                    Console.WriteLine("New value:");
                                    newValue2 = Console.ReadLine();

                                    if (TestInspectorCOM.ChangeProjectProp(w, p, propName, newValue2))
                                    {
                                        Console.WriteLine("Property updated ");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Property wasn´t updated");
                                    }
                                    break;
                                case "3":
                                    String pieceName = string.Empty;
                                    String pieceProperty = string.Empty;
                                    String newPieceValue = string.Empty;
                                    Console.WriteLine("PieceName:");
                                    pieceName = Console.ReadLine();
                                    Console.WriteLine("Piece Property [Possible values: \"Piece Name\", \"Serial Number\", \"Order Number\", \"Operator Name\", \"E - Mail Address\", \"Device\"]:");
                                    pieceProperty = Console.ReadLine();
                                    Console.WriteLine("New value:");
                                    newPieceValue = Console.ReadLine();


                                    // As in case 2, no workspace or project is supplied; case 3.1
                                    // adds them in front of the same three values.
                                    if (TestInspectorCOM.ChangePieceProp(pieceName, pieceProperty, newPieceValue))
                                    {
                                        Console.WriteLine("Property updated ");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Property wasn´t updated");
                                    }
                                    break;
                                case "3.1":
                                    Console.WriteLine("Workspace (full path):");
                                    w = Console.ReadLine();
                                    Console.WriteLine("ProjectName:");
                                    p = Console.ReadLine();
                                    pieceName = string.Empty;
                                    pieceProperty = string.Empty;
                                    newPieceValue = string.Empty;
                                    Console.WriteLine("PieceName:");
                                    pieceName = Console.ReadLine();
                                    Console.WriteLine("Piece Property [Possible values: \"Piece Name\", \"Serial Number\", \"Order Number\", \"Operator Name\", \"E - Mail Address\", \"Device\"]:");
                                    pieceProperty = Console.ReadLine();
                                    Console.WriteLine("New value:");
                                    newPieceValue = Console.ReadLine();


                                    // Arguments are workspace, project, piece name, property and
                                    // value, the same order as the prompts above.
                                    if (TestInspectorCOM.ChangePieceProp(w, p, pieceName, pieceProperty, newPieceValue))
                                    {
                                        Console.WriteLine("Property updated ");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Property wasn´t updated");
                                    }
                                    break;
                                case "4":

                                    // Save takes no arguments here; case 4.1 names the workspace
                                    // and project to save.
                                    if (TestInspectorCOM.Save())
                                    {
                                        Console.WriteLine("Changes saved");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Error when saving");
                                    }
                                    break;
                                case "4.1":
                                    Console.WriteLine("Workspace (full path):");
                                    w = Console.ReadLine();
                                    Console.WriteLine("ProjectName:");
                                    p = Console.ReadLine();
                                    if (TestInspectorCOM.Save(w, p))
                                    {
                                        Console.WriteLine("Changes saved");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Error when saving");
                                    }
                                    break;
                                case "5":
                                    string controlName = string.Empty;
                                    string newValue = string.Empty;
                                    string objName = string.Empty;
                                    Console.WriteLine("Control Name:");
                                    controlName = Console.ReadLine();
                                    Console.WriteLine("new Value:");
                                    newValue = Console.ReadLine();
                                    Console.WriteLine("Object Name:");
                                    objName = Console.ReadLine();
                                    Console.WriteLine("Property to modify [0: CharNo, 1: CharName, 2: Note]:");
                                    int num;
                                    // The TryParse result is ignored, so a non-numeric entry
                                    // leaves num at 0, the same as typing 0.
                                    Int32.TryParse(Console.ReadLine(), out num);

                                    // The prompt offers 0 to 2, but any parsed integer is cast to
                                    // CVProperty as is, with no range check.
                                    if (TestInspectorCOM.CVChangeCtrlProperty(controlName, newValue, objName, (CVProperty)num))
                                    {
                                        Console.WriteLine("Value updated succesfully!");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Value wasn't updated");
                                    }

                                    break;

                                case "6":
                                    controlName = string.Empty;
                                    newValue = string.Empty;
                                    objName = string.Empty;
                                    Console.WriteLine("Workspace (full path):");
                                    // Workspace and project go into new locals here rather than
                                    // the w and p used by the dotted cases.
                                    string wfp = Console.ReadLine();
                                    Console.WriteLine("ProjectName:");
                                    string projName = Console.ReadLine();
                                    Console.WriteLine("Object Name:");
                                    objName = Console.ReadLine();
                                    Console.WriteLine("new Value:");
                                    newValue = Console.ReadLine();
                                    // Unlike case 5, no control name or property code is asked
                                    // for; only the object name and new value are passed.
                                    if (TestInspectorCOM.ChangeObjectFeaturePorpertieDatumLabel(wfp, projName, objName, newValue))
                                    {
                                        Console.WriteLine("Value updated succesfully!");
                                    }
                                    else
                                    {
                                        Console.WriteLine("Value wasn't updated");
                                    }

                                    break;
                                // Any other entry does nothing, and the pause and redraw after the
                                // switch still run.
                                default:
                                    break;
                            }
                            // Waits for Enter so the result stays on screen, then clears, redraws
                            // the submenu and reads the next choice; an "R" here ends the loop.
                            Console.ReadLine();
                            Console.Clear();
                            ShowTestOptions();
                            option = Console.ReadLine();
                        }
                        break;
                    // Unrecognised main-menu entries do nothing and go straight to the pause
                    // below.
                    default:
                        break;
                }

                // After a submenu visit, option holds "R" and the submenu has already paused after
                // its last action, so no extra wait is needed. Every other choice waits for Enter
                // before the next clear, and typing "R" at the main menu also skips the wait.
                if (option != "R")
                {
                    Console.ReadLine();
                }
            }
        }
        /// <summary>
        /// The labels printed here are the exact strings the main switch compares against: "1" to
        /// "9" and "T".
        /// </summary>
        private static void ShowMainOptions()
        {
            Console.WriteLine("1 Startup");
            Console.WriteLine("2 SetActivePiece");
            Console.WriteLine("3 GetInspectorReviewerInstances");
            Console.WriteLine("4 StartRESTServerInInstance");
            Console.WriteLine("5 StartRESTServerInAllInstances");
            Console.WriteLine("6 LoadProject");
            Console.WriteLine("7 LaunchInstance");
            Console.WriteLine("8 UpdateSnapShots");
            Console.WriteLine("9 OpenSpecificProjectInReviewer");
            Console.WriteLine("T Test Methods");
        }

        /// <summary>
        /// Choices are compared with these labels exactly, including dotted ones such as "2.1", so
        /// "2.1" and "2" select different cases.
        /// </summary>
        private static void ShowTestOptions()
        {
            Console.WriteLine("1 EditMode");
            Console.WriteLine("2 ChangeProjectProp");
            Console.WriteLine("2.1 Specific wks-pj ChangeProjectProp");
            Console.WriteLine("3 ChangePieceProp");
            Console.WriteLine("3.1 Specific wks-pj ChangePieceProp");
            Console.WriteLine("4 Save");
            Console.WriteLine("4.1 Specific wks-pj Save");
            Console.WriteLine("5 CVChangeCtrlProperty");
            Console.WriteLine("5.1 Specific wks-pj CVChangeCtrlProperty");
            Console.WriteLine("6 Change Object Feature Propertie Datum Label");
            Console.WriteLine("R Return to main options");
        }
    }
}
