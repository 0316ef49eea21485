/*
 * Lets the user drag a Table to an insertion point and then adds it, or another entity, to the
 * current space of the working database. The constructor wraps the table and builds the point
 * prompt. PlaceTable hands the jig to Editor.Drag, which calls Sampler and Update repeatedly.
 * Sampler stores each acquired point in m_ptInsert, and Update copies that point to the table's
 * Position. After the drag, Append adds the entity to the database.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.DataExtractionUI
{
	public class AcDxTableJig : Autodesk.AutoCAD.EditorInput.EntityJig
	{
        public AcDxTableJig(Table table) : base (table)
		{
            // The options are built once and reused by every Sampler call during the drag.
            m_jigOptions = new Autodesk.AutoCAD.EditorInput.JigPromptPointOptions();
            m_jigOptions.Message = LocalResources.GetString("Prompt.InsertionPoint");
            // The prompt accepts 3D points and follows ortho mode. It also lets the user press
            // Enter with no point, since NullResponseAccepted is set.
            m_jigOptions.UserInputControls = 
                                          UserInputControls.Accept3dCoordinates
                                        | UserInputControls.GovernedByOrthoMode
                                        | UserInputControls.NullResponseAccepted
                                        | UserInputControls.NoNegativeResponseAccepted
                                        | UserInputControls.NoZeroResponseAccepted;
		}

        public Point3d Position
        {
            get { return m_ptInsert; }
            set { m_ptInsert = value; }
        }

        /// <summary>
        /// Runs after Sampler reports a change, so the table is redrawn at the latest sampled
        /// point.
        /// </summary>
        protected override bool Update()
        {
            ((Table)Entity).Position = this.Position;

            return true;
        }

        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            PromptPointResult res = prompts.AcquirePoint(m_jigOptions);

            // If the status is not OK, m_ptInsert keeps its previous value and the method still
            // returns OK.
            if(res.Status == PromptStatus.OK)
            {
                // Returning NoChange for a repeated point stops the jig from calling Update and
                // redrawing for no movement.
                if(this.m_ptInsert == res.Value)
                    return SamplerStatus.NoChange;
                else
                    this.m_ptInsert = res.Value;
            }
	
            return SamplerStatus.OK;
        }

        public PromptResult PlaceTable()
        {
            // Drag runs the sample and update loop on the active document's editor until the user
            // picks, cancels or presses Enter, and returns that outcome.
            return Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.Drag(this);
        }

        /// <summary>
        /// Works only for an entity that is not yet in a database, meaning its ObjectId is Null.
        /// Otherwise nothing is added and the default, null id is returned.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.ObjectId Append()
        {
            ObjectId id = new ObjectId();

            if(Entity.ObjectId == ObjectId.Null) 
            {
                Database acCurDb = HostApplicationServices.WorkingDatabase;
                TransactionManager tm = acCurDb.TransactionManager;

                // Open Current Space for write
                using(Transaction myT = tm.StartTransaction()) 
                {
                    BlockTableRecord btr = (BlockTableRecord)tm.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite, false);

                    // Append the table
                    id = btr.AppendEntity(Entity);

                    // Registering the new object with the transaction gives the transaction
                    // ownership of it, so the Commit below saves the addition.
                    tm.AddNewlyCreatedDBObject(Entity, true);

                    // Store the transaction changes
                    // Commit the changes
                    myT.Commit();
                }
            }

            return id;
        }

        /// <summary>
        /// Does the same steps as Append() but for any entity the caller passes in, instead of the
        /// jigged table.
        /// </summary>
        public Autodesk.AutoCAD.DatabaseServices.ObjectId Append(Entity ent)
        {
            ObjectId id = new ObjectId();

            if(ent.ObjectId == ObjectId.Null) 
            {
                Database acCurDb = HostApplicationServices.WorkingDatabase;
                TransactionManager tm = acCurDb.TransactionManager;

                // Open Current Space for write
                using(Transaction myT = tm.StartTransaction()) 
                {
                    BlockTableRecord btr = (BlockTableRecord)tm.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite, false);

                    // Append the entity
                    id = btr.AppendEntity(ent);

                    tm.AddNewlyCreatedDBObject(ent, true);

                    // Store the transaction changes
                    // Commit the changes
                    myT.Commit();
                }
            }

            return id;
        }

        private Point3d m_ptInsert;
        JigPromptPointOptions m_jigOptions;
	}
}
