/*
 * Maps database tables to classes for LINQ to SQL and reaches them through one data context. The
 * context builds its connection from the SPMConnectionString entry in the application's
 * configuration, using whatever ADO.NET provider that entry names, so the database engine is
 * picked by configuration rather than by code. Each table property gives the context's Table<T>
 * for one mapped class, through which queries are written and rows are inserted or deleted;
 * changes reach the database only when SubmitChanges is called on the context. Rows that refer to
 * other rows hold plain integer id columns with no mapped associations, so related rows are joined
 * by hand.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace SPM.Entities
{
    public class SPMDataClassDataContext : DataContext
    {
        /// <summary>
        /// Each new context gets its own connection object from CreateConnection and hands it to
        /// the DataContext constructor that takes a connection instead of a connection string.
        /// </summary>
        public SPMDataClassDataContext()
            : base(CreateConnection())
        {
        }

        private static DbConnection CreateConnection()
        {
            // The indexer gives null for a name that is not configured, so a missing
            // SPMConnectionString entry fails on the next line with a NullReferenceException.
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["SPMConnectionString"];
            // GetFactory looks the provider up by the entry's invariant name and throws if no
            // factory is registered under that name.
            DbConnection connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            // The connection is returned unopened; LINQ to SQL opens and closes it around each
            // query or SubmitChanges.
            connection.ConnectionString = setting.ConnectionString;
            return connection;
        }

        /// <summary>
        /// All these properties call GetTable, which hands back the one Table&lt;T&gt; the context
        /// keeps for that type.
        /// </summary>
        public Table<DEADLINE> DEADLINEs { get { return GetTable<DEADLINE>(); } }
        public Table<DEPARTMENT> DEPARTMENTs { get { return GetTable<DEPARTMENT>(); } }
        public Table<PROGRAM> PROGRAMs { get { return GetTable<PROGRAM>(); } }
        public Table<PROJECT_TYPE> PROJECT_TYPEs { get { return GetTable<PROJECT_TYPE>(); } }
        /// <summary>
        /// This property is named STATUS, without the trailing s the others carry, and queries must
        /// use that name.
        /// </summary>
        public Table<STATUS> STATUS { get { return GetTable<STATUS>(); } }
        public Table<ROLE> ROLEs { get { return GetTable<ROLE>(); } }
        public Table<USER> USERs { get { return GetTable<USER>(); } }
        public Table<PROJECT> PROJECTs { get { return GetTable<PROJECT>(); } }
        public Table<CHECK_DUPLICATION> CHECK_DUPLICATIONs { get { return GetTable<CHECK_DUPLICATION>(); } }
        public Table<EVENT> EVENTs { get { return GetTable<EVENT>(); } }
        public Table<TYPEEVENT> TYPEEVENTs { get { return GetTable<TYPEEVENT>(); } }
        public Table<MILESTONE> MILESTONEs { get { return GetTable<MILESTONE>(); } }
        public Table<SETDAYSENDMAIL> SETDAYSENDMAILs { get { return GetTable<SETDAYSENDMAIL>(); } }
        public Table<REPORT> REPORTs { get { return GetTable<REPORT>(); } }
        public Table<MENTOR> MENTORs { get { return GetTable<MENTOR>(); } }
    }

    /// <summary>
    /// A Table attribute with no Name maps the class to a table named exactly like it, and each
    /// bare Column maps to a column named like its property.
    /// </summary>
    [Table]
    public class DEADLINE
    {
        /// <summary>
        /// IsDbGenerated leaves the id out of the INSERT; LINQ to SQL reads the new value back
        /// afterwards and writes it into the property, so a value set before SubmitChanges is not
        /// stored.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int DEADLINE_ID { get; set; }
        [Column] public string DESCRIPTION { get; set; }
    }

    [Table]
    public class DEPARTMENT
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int DEPARTMENT_ID { get; set; }
        [Column] public string DEPARTMENT_NAME { get; set; }
    }

    [Table]
    public class PROGRAM
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int PROGRAM_ID { get; set; }
        [Column] public string PROGRAM_NAME { get; set; }
    }

    [Table]
    public class PROJECT_TYPE
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int PROJECT_TYPE_ID { get; set; }
        [Column] public string PROJECT_TYPE_NAME { get; set; }
    }

    [Table]
    public class STATUS
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int STATUS_ID { get; set; }
        [Column] public string STATUS_NAME { get; set; }
    }

    [Table]
    public class ROLE
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ROLE_ID { get; set; }
        [Column] public string ROLE_NAME { get; set; }
    }

    [Table]
    public class USER
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int USER_ID { get; set; }
        [Column] public string FULL_NAME { get; set; }
        /// <summary>
        /// Nullable, so a row with no birthday reads as null instead of a default date.
        /// </summary>
        [Column] public DateTime? BIRTHDAY { get; set; }
        [Column] public string WORK_PLACE { get; set; }
        [Column] public string EMAIL { get; set; }
        [Column] public string PHONE_NUMBER { get; set; }
        [Column] public int DEPARTMENT_ID { get; set; }
        [Column] public int ROLE_ID { get; set; }
        [Column] public int PROGRAM_ID { get; set; }
        [Column] public string PASSWORD { get; set; }
    }

    [Table]
    public class PROJECT
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int PROJECT_ID { get; set; }
        [Column] public string PROJECT_NAME { get; set; }
        [Column] public string PROJECT_ABSTRACT { get; set; }
        /// <summary>
        /// These four ids carry the names of the keys of USER, STATUS, PROJECT_TYPE and DEADLINE,
        /// but no association is mapped, so related rows come from an explicit join.
        /// </summary>
        [Column] public int USER_ID { get; set; }
        [Column] public int STATUS_ID { get; set; }
        [Column] public int PROJECT_TYPE_ID { get; set; }
        [Column] public int DEADLINE_ID { get; set; }
        [Column] public int PUBLISHED_STATUS { get; set; }
        [Column] public int CHECKED { get; set; }
    }

    [Table]
    public class CHECK_DUPLICATION
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int CHECK_DUPLICATION_ID { get; set; }
        [Column] public int PROJECT1_ID { get; set; }
        [Column] public int PROJECT2_ID { get; set; }
        [Column] public decimal PERCENT { get; set; }
    }

    /// <summary>
    /// This class and those below map a single key column, so LINQ to SQL reads and writes no other
    /// column of these tables.
    /// </summary>
    [Table]
    public class EVENT
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int EVENT_ID { get; set; }
    }

    [Table]
    public class TYPEEVENT
    {
        /// <summary>
        /// The key is TYPE_ID, not TYPEEVENT_ID, so the table's column must carry that name.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int TYPE_ID { get; set; }
    }

    [Table]
    public class MILESTONE
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int MILESTONE_ID { get; set; }
    }

    [Table]
    public class SETDAYSENDMAIL
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int SET_DAY_ID { get; set; }
    }

    [Table]
    public class REPORT
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int REPORT_ID { get; set; }
    }

    [Table]
    public class MENTOR
    {
        /// <summary>
        /// Unlike every other key here this one is not database-generated, so PROJECT_ID must be
        /// set before the row is inserted.
        /// </summary>
        [Column(IsPrimaryKey = true)] public int PROJECT_ID { get; set; }
    }
}
