/*
 * Doc_Problems links a Document to a Problem. Each record has its own Guid key, a DocumentGUID and
 * an int ProblemID, and each foreign key is paired with a reference whose target lists this record
 * in its Doc_Problems collection. Setting either reference runs its fixup method, which moves the
 * record between collections, copies the target's key and records the previous reference. Setting
 * a foreign key that the current target does not match drops that reference. Deletion clears both
 * references, and deserialization suspends fixup until tracking is turned on at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps each shared object single in the serialized graph; the two KnownType
    /// entries let Document and Problem objects appear in it.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Problem))]
    public class Doc_Problems : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_ProblemGUID
        {
            get { return _doc_ProblemGUID; }
            set
            {
                if (_doc_ProblemGUID != value)
                {
                    // Throws only when tracking is on and the record is past Added; an equal value
                    // never reaches this check.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_ProblemGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_ProblemGUID = value;
                    OnPropertyChanged("Doc_ProblemGUID");
                }
            }
        }
        private System.Guid _doc_ProblemGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The previous document key goes to the tracker before the reference is
                    // possibly dropped.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // A linked document with another key is detached first; its fixup finds
                        // Document null and so leaves the key to the assignment below.
                        if (this.Document != null && this.Document.DocumentGUID != value)
                        {
                            this.Document = null;
                        }
                    }
                    _documentGUID = value;
                    OnPropertyChanged("DocumentGUID");
                }
            }
        }
        private System.Guid _documentGUID;

        [DataMember]
        public int ProblemID
        {
            get { return _problemID; }
            set
            {
                if (_problemID != value)
                {
                    // The old ProblemID is recorded before the Problem may be detached.
                    ChangeTracker.RecordOriginalValue("ProblemID", _problemID);
                    if (!IsDeserializing)
                    {
                        // For example, setting ProblemID to 7 while Problem carries 5 sets Problem
                        // to null, removing this record from that problem's Doc_Problems; a
                        // Problem already carrying 7 is kept.
                        if (this.Problem != null && this.Problem.ProblemID != value)
                        {
                            this.Problem = null;
                        }
                    }
                    _problemID = value;
                    OnPropertyChanged("ProblemID");
                }
            }
        }
        private int _problemID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Assigning the same instance again returns at once, with no fixup or event.
                if (!ReferenceEquals(_document, value))
                {
                    var previousValue = _document;
                    _document = value;
                    FixupDocument(previousValue);
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
        private Document _document;

        [DataMember]
        public Problem Problem
        {
            get { return _problem; }
            set
            {
                if (!ReferenceEquals(_problem, value))
                {
                    var previousValue = _problem;
                    _problem = value;
                    FixupProblem(previousValue);
                    OnNavigationPropertyChanged("Problem");
                }
            }
        }
        private Problem _problem;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Marks the record Modified unless it is Added or Deleted, which are kept.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises the event only; reference changes reach the state through the keys that fixup
        /// copies.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Built on first read with HandleObjectStateChanging attached; the setter moves that
        /// handler from the old tracker to the new one, and a null assignment is replaced by a new
        /// tracker on the next read.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// Deletion clears both references, which detaches the record from the document's and the
        /// problem's collections; DocumentGUID and ProblemID keep their values.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; the foreign-key
        /// setters and both fixup methods check it.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Switches tracking on after the stream is read, locking Doc_ProblemGUID unless the
            // record is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            Problem = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // Skipped during deserialization, when links and keys come straight from the stream.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_Problems.Contains(this))
            {
                previousValue.Doc_Problems.Remove(this);
            }

            if (Document != null)
            {
                if (!Document.Doc_Problems.Contains(this))
                {
                    Document.Doc_Problems.Add(this);
                }
                // Copies the document's key through the DocumentGUID setter, which marks the
                // record Modified; the keys then match, so the reference stays.
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the reference stored under "Document" drops that entry as no
                // change; any other move records the previous document.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        /// <summary>
        /// Mirrors FixupDocument for the Problem side of the link, working on Problem.Doc_Problems
        /// and ProblemID.
        /// </summary>
        private void FixupProblem(Problem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_Problems.Contains(this))
            {
                previousValue.Doc_Problems.Remove(this);
            }

            if (Problem != null)
            {
                if (!Problem.Doc_Problems.Contains(this))
                {
                    Problem.Doc_Problems.Add(this);
                }
                // For example, attaching a Problem with ProblemID 12 to a record holding 3 sets
                // ProblemID to 12 through its setter, which passes 3 to RecordOriginalValue.
                if (ProblemID != Problem.ProblemID)
                {
                    ProblemID = Problem.ProblemID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the reference stored under "Problem" drops that entry; any other
                // change records the previous problem.
                if (ChangeTracker.OriginalValues.ContainsKey("Problem")
                    && (ChangeTracker.OriginalValues["Problem"] == Problem))
                {
                    ChangeTracker.OriginalValues.Remove("Problem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Problem", previousValue);
                }
                // A newly attached problem that is not tracked starts tracking along with this
                // record.
                if (Problem != null && !Problem.ChangeTracker.ChangeTrackingEnabled)
                {
                    Problem.StartTracking();
                }
            }
        }

        #endregion
    }
}
