/*
 * Maps an imported class-list record onto a QuickBooks Online Class and saves it with the Intuit
 * DataService. CreateQBOClass looks the class up by name to choose between Add and Update. For a
 * colon-separated full name whose whole path does not exist yet, it first creates any missing
 * ancestor classes so the class can point at its direct parent. UpdateQBOClass writes name, path
 * and active flag onto a given Id and SyncToken. Both report through the CommonUtilities singleton
 * and return true only when getError is empty; OnlineClassQBEntryCollection finds a record by
 * Name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Exception;

using DataProcessingBlocks;
using OnlineEntities;
using Line = Intuit.Ipp.Data.Line;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Carries one imported class record as strings; the Active text is parsed only when the class
    /// is saved.
    /// </summary>
    public class ClassList
    {
        private string m_Name;
        /// <summary>
        /// Starts as an empty collection, so reads see null only if a caller assigns null; the save
        /// methods here do not read it.
        /// </summary>
        private Collection<OnlineEntities.ParentRef> m_ParentRef = new Collection<OnlineEntities.ParentRef>();
        /// <summary>
        /// Colon-separated path such as A:B:C; when it contains a colon, CreateQBOClass may create
        /// ancestor classes before saving.
        /// </summary>
        private string m_FullyQualifiedName;
        private string m_Active;
        private string m_SubClass;
        /// <summary>
        /// When true, UpdateQBOClass starts from PreviousData as a sparse update.
        /// </summary>
        private bool m_isAppend = false;

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public Collection<OnlineEntities.ParentRef> ParentRef
        {
            get { return m_ParentRef; }
            set { m_ParentRef = value; }
        }

        public string FullyQualifiedName
        {
            get { return m_FullyQualifiedName; }
            set { m_FullyQualifiedName = value; }
        }


        public string Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }


        public string SubClass
        {
            get { return m_SubClass; }
            set { m_SubClass = value; }
        }

        public bool isAppend
        {
            get { return m_isAppend; }
            set { m_isAppend = value; }
        }

        /// <summary>
        /// Resizes lines to linecount and stores line in the last slot; linecount 0 throws on index
        /// -1.
        /// </summary>
        public static Line[] AddLine(Line[] lines, Line line, int linecount)
        {
            Array.Resize(ref lines, linecount);
            lines[linecount - 1] = line;
            return lines;
        }

        /// <summary>
        /// Acts as an upsert: if a class with this name exists its Id and SyncToken are copied so
        /// Update overwrites it; otherwise the class is added.
        /// </summary>
        public async Task<bool> CreateQBOClass(ClassList coll)
        {
            ServiceContext ctx = await CommonUtilities.GetQBOServiceContext(null);

            DataService service = new DataService(ctx);
            Class ClassAdded = null;
            Class addClass = new Class();

            ClassList ClassList = new ClassList();
            ClassList = coll;

            try
            {
                // The name lookup decides between Add and Update; with several matches, the last
                // one's Id and SyncToken win.
                ReadOnlyCollection<Class> itemExits = await CommonUtilities.GetClassDetailsExistsInOnlineQBO(ClassList.Name);
                if (itemExits.Count > 0)
                {
                    foreach (Class cs in itemExits)
                    {
                        addClass.Id = cs.Id;
                        addClass.SyncToken = cs.SyncToken;
                    }
                }

                if (ClassList.Name != null)
                { addClass.Name = ClassList.Name; }

                // Only true or false, in any case, parse; other text is swallowed and Active is
                // left unsent.
                if (ClassList.Active != null && ClassList.Active != "")
                {
                    try
                    {
                        addClass.Active = Convert.ToBoolean(ClassList.Active);
                        addClass.ActiveSpecified = true;
                    }
                    catch { }
                }

                string ParentRefName = string.Empty;
                string ParentRefId = string.Empty;

                if (ClassList.FullyQualifiedName != null)
                {
                    // Only a path with a colon needs parents; a plain path gets no ParentRef.
                    if (ClassList.FullyQualifiedName.Contains(":"))
                    {
                        List<Class> classData = null;
                        // Looks up the whole path first. If it already exists, no parents are
                        // created and the existing class's parent is reused.
                        classData = await CommonUtilities.GetClassDExistsInOnlineQBO(ClassList.FullyQualifiedName.Trim());

                        string[] arr = new string[6];
                        // Split decides the length, so any depth works. The last segment is the
                        // class itself and is not created in the loop.
                        arr = ClassList.FullyQualifiedName.Split(':');
                        if (classData.Count == 0)
                        {
                            string Itemvalue = String.Empty;

                            // One object is reused for every parent created in the loop. Its name,
                            // path and ParentRef are overwritten on each pass, and Active is
                            // always true.
                            Class addParentClass = new Class();
                            addParentClass.Active = true;

                            // Walks every prefix except the full path, one segment at a time: for
                            // A:B:C the passes check A, then A:B. A missing prefix is created
                            // under the previous one; a found prefix just becomes the next parent.
                            // After the loop, ParentRefName and ParentRefId name the direct
                            // parent, here A:B.
                            for (int i = 0; i < arr.Length - 1; i++)
                            {
                                if (i != 0)
                                {
                                    Itemvalue = Itemvalue + ":" + arr[i];
                                }
                                else
                                {
                                    Itemvalue = arr[i];
                                }

                                classData = await CommonUtilities.GetClassDExistsInOnlineQBO(Itemvalue.Trim());

                                //the Name does not exist creating one.
                                if (classData.Count == 0)
                                {
                                    addParentClass.Name = arr[i].Trim();
                                    addParentClass.FullyQualifiedName = Itemvalue.Trim();
                                    // The first segment is top-level, so only deeper prefixes get
                                    // a ParentRef.
                                    if (i != 0)
                                    {
                                        addParentClass.ParentRef = new ReferenceType() { name = ParentRefName, Value = ParentRefId };
                                    }

                                    ClassAdded = new Class();
                                    // Add is synchronous, and the returned Id is needed at once as
                                    // the parent of the next prefix.
                                    ClassAdded = service.Add<Class>(addParentClass);

                                    ParentRefName = ClassAdded.FullyQualifiedName;
                                    ParentRefId = ClassAdded.Id;
                                }
                                else
                                {
                                    foreach (Class parentClass in classData)
                                    {
                                        ParentRefName = parentClass.FullyQualifiedName;
                                        ParentRefId = parentClass.Id;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the full path already exists, the class keeps that existing
                            // class's parent, and FullyQualifiedName is still sent unchanged.
                            foreach (Class existingSubClass in classData)
                            {
                                addClass.ParentRef = existingSubClass.ParentRef;
                            }
                        }
                    }
                    // The submitted path is sent unchanged whether or not parents were created.
                    addClass.FullyQualifiedName = ClassList.FullyQualifiedName;
                }
                else
                {
                    // Without a path, the name doubles as the full name.
                    addClass.FullyQualifiedName = ClassList.Name;
                }

                // Set only when the prefix walk ran, so it never overrides the ParentRef copied
                // from an existing path.
                if (ParentRefName != String.Empty || ParentRefId != String.Empty)
                {
                    addClass.ParentRef = new ReferenceType() { name = ParentRefName, Value = ParentRefId };
                }

                ClassAdded = new Class();
                // An Id copied from the name lookup means the class exists, so it is updated in
                // place with the copied SyncToken.
                if (string.IsNullOrEmpty(addClass.Id))
                {
                    ClassAdded = service.Add<Class>(addClass);
                }
                else
                {
                    ClassAdded = service.Update<Class>(addClass);
                }
            }
            catch (IdsException cc)
            {
                // A 401 marks the importer offline; the error text is still recorded, so the
                // method returns false.
                if (cc.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                CommonUtilities.GetInstance().getError = String.Empty;
                // Reads InnerExceptions[0] when there is one; an IdsException without that inner
                // detail records its own message.
                CommonUtilities.GetInstance().getError = cc.InnerException != null && cc.InnerException.InnerExceptions.Count > 0 ? cc.InnerException.InnerExceptions[0].Detail.ToString() : cc.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                // Only on success, where ClassAdded holds the saved class, are its Id and
                // SyncToken published for the caller.
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (ClassAdded.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = ClassAdded.Id;
                        CommonUtilities.GetInstance().SyncToken = ClassAdded.SyncToken;
                    }
                }
            }

            // As with the budget methods, this relies on getError being empty on entry.
            if (CommonUtilities.GetInstance().getError != string.Empty)
            { return false; }
            else 
            { return true; }
        }

        /// <summary>
        /// Plain update of name, path and active flag; parents are not resolved here: a sub-class
        /// keeps the ParentRef of PreviousData, the class found under the same full name.
        /// </summary>
        public async Task<bool> UpdateQBOClass(ClassList coll, string itemId, string syncToken, Class PreviousData = null)
        {
            DataService service = null;
            ServiceContext ctx = await CommonUtilities.GetQBOServiceContext(null);
            service = new DataService(ctx);

            Class returnClass = null;
            Class addClass = new Class();
            ClassList Class = new ClassList();
            Class = coll;
            QueryService<Account> querySvc = new QueryService<Account>(ctx);

            try
            {
                // Sparse mode changes only the fields set below; PreviousData itself is modified,
                // since addClass refers to it.
                if (Class.isAppend == true)
                {
                    addClass = PreviousData;
                    addClass.sparse = true;
                    addClass.sparseSpecified = true;
                }

                // Id and SyncToken always come from the arguments, overriding any values on
                // PreviousData, even when they are null.
                addClass.Id = itemId;
                addClass.SyncToken = syncToken;
                if (PreviousData != null)
                { addClass.ParentRef = PreviousData.ParentRef; }

                if (Class.Name != null)
                { addClass.Name = Class.Name; }

                if (Class.FullyQualifiedName != null)
                { addClass.FullyQualifiedName = Class.FullyQualifiedName; }

                if (Class.Active != null && Class.Active != "")
                {
                    try
                    {
                        addClass.Active = Convert.ToBoolean(Class.Active);
                        addClass.ActiveSpecified = true;
                    }
                    catch { }
                }

                returnClass = new Class();
                returnClass = service.Update<Class>(addClass);
            }
            catch (IdsException uacc)
            {
                if (uacc.Message == "Unauthorized-401") { TransactionImporter.TransactionImporter.isOnlineConnected = false; }
                CommonUtilities.GetInstance().getError = String.Empty;
                CommonUtilities.GetInstance().getError = uacc.InnerException != null && uacc.InnerException.InnerExceptions.Count > 0 ? uacc.InnerException.InnerExceptions[0].Detail.ToString() : uacc.Message;
            }
            catch (System.Net.WebException)
            {
                CommonUtilities.GetInstance().getError = "Can not connect to QuickBooks";
            }
            finally
            {
                if (CommonUtilities.GetInstance().getError == string.Empty)
                {
                    if (returnClass.domain == "QBO")
                    {
                        CommonUtilities.GetInstance().TxnId = returnClass.Id;
                        CommonUtilities.GetInstance().SyncToken = returnClass.SyncToken;
                    }
                }
            }

            if (CommonUtilities.GetInstance().getError != string.Empty)
            { return false; }
            else 
            { return true; }
        }
    }

    //Multi Class
    public class OnlineClassQBEntryCollection : Collection<ClassList>
    {
        /// <summary>
        /// Returns the first record whose Name equals Name exactly and case-sensitively, or null
        /// when none matches.
        /// </summary>
        public ClassList FindItemEntry(string Name)
        {
            foreach (ClassList searchClassEntry in this)
            {
                if (searchClassEntry.Name == Name)
                {
                    return searchClassEntry;
                }
            }
            return null;
        }
    }
}
