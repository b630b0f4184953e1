/*
 * Holds one selectable piece in the replace-piece form: its kind, id, names, date and the
 * workspace and project it belongs to. Equals compares all nine properties and serves to drop
 * duplicates from piece lists, and Clone copies them into a new instance.
 */
using System;

namespace PolyWorksObmeVo.Logic.UI.Forms.ReplacePiece
{
    public class ReplacePiecePiece
    {
        #region enums
        /// <summary>
        /// Unknown marks base pieces whose runtime type is neither Piece nor PieceTemplate. Piece
        /// is the first member, so it is the default when Type is not set.
        /// </summary>
        public enum EType
        {
            Piece,
            PieceTemplate,
            Unknown
        }
        #endregion enums

        #region auto-properties
        public EType Type { get; set; }

        public string? Id { get; set; }

        public string? PieceName { get; set; }

        /// <summary>
        /// Name or id used to locate the piece; for pieces read from formulas it is taken from the
        /// formula's context.
        /// </summary>
        public string? PieceIdOrName { get; set; }

        public DateTime DateTime { get; set; }

        public string ProjectId { get; set; }

        public string WorkspaceId { get; set; }

        public string ProjectName { get; set; }

        public string WorkspaceName { get; set; }
        #endregion auto-properties

        #region ContextsHandling
        /// <summary>
        /// Compares every property, with ordinal and case-sensitive string comparison. This is an
        /// overload rather than an override of object.Equals, so it applies only where it is called
        /// with a ReplacePiecePiece. The argument must not be null, since piece.Type is read first.
        /// </summary>
        public bool Equals(ReplacePiecePiece piece)
        {

            if (Type != piece.Type)
            {
                return false;
            }

            if (Id != piece.Id)
            {
                return false;
            }

            if (PieceName != piece.PieceName)
            {
                return false;
            }

            if (PieceIdOrName != piece.PieceIdOrName)
            {
                return false;
            }

            if (DateTime.Equals(piece.DateTime) == false)
            {
                return false;
            }

            if (ProjectId != piece.ProjectId)
            {
                return false;
            }

            if (WorkspaceId != piece.WorkspaceId)
            {
                return false;
            }

            if (WorkspaceName != piece.WorkspaceName)
            {
                return false;
            }

            if (ProjectName != piece.ProjectName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clone Item without changing reference
        /// </summary>
        /// <returns></returns>
        public ReplacePiecePiece Clone()
        {
            // Copies all nine properties. The strings are immutable, so later changes to either
            // object never affect the other.
            return new ReplacePiecePiece
            {
                Type = this.Type,
                Id = this.Id,
                PieceName = this.PieceName,
                PieceIdOrName = this.PieceIdOrName,
                DateTime = this.DateTime,
                ProjectId = this.ProjectId,
                WorkspaceId = this.WorkspaceId,
                ProjectName = this.ProjectName,
                WorkspaceName = this.WorkspaceName
            };
        }
        #endregion ContextHandling
    }
}
