/*
 * Wraps access to a data library held in a SQLite file through Mono.Data.Sqlite, and builds empty
 * in-memory DataSet layouts for two library forms, a target one and a master one. The library kind
 * is chosen from the file name and kept in a static field, as is the connection string, so every
 * Database instance sees the last values set; the connection object itself belongs to each
 * instance. A caller first runs CreateConnection, then OpenConnection, then the query methods, and
 * finally CloseConnection. The instance query methods switch on the stored kind and act only for
 * SQLite; for other kinds they return at once with true, an empty result, zero or -1.
 */
using System;
using System.Data;
using System.Text;
using Mono.Data.Sqlite;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SegreChart
{
    class Database
    {
        #region Enums

        /// <summary>
        /// Values run from 0 to 5, and SetDatabaseType can set every one of them except MySql.
        /// </summary>
        public enum DbFileType
        {
            MS_Access = 0,
            SQLite = 1,
            XML_Data = 2,
            SqlServer = 3,
            MySql = 4,
            FireBird = 5
        }

        #endregion

        #region Private Data

        /// <summary>
        /// Stays null until CreateConnection runs for a SQLite file, and becomes null again after
        /// CloseConnection(true). The query methods use it directly, so it must have been created
        /// and opened before they run.
        /// </summary>
        SqliteConnection SQLiteCn; 

        /// <summary>
        /// Static behind an instance property, so setting ConnectionString on one Database changes
        /// it for all of them.
        /// </summary>
        static string mConnectionString;

        static DbFileType mDatabaseType;

        #endregion

        #region Constructors

        public Database()
        {
        }

        #endregion

        #region Public Properties

        public String ConnectionString
        {
            get { return mConnectionString; }
            set { mConnectionString = value; }
        }

        /// <summary>
        /// Static, so the kind chosen by SetDatabaseType governs the methods of every instance.
        /// </summary>
        public static DbFileType DatabaseType
        {
            get { return mDatabaseType; }
            set { mDatabaseType = value; }
        }

        #endregion

        /// <summary>
        /// Matches extensions with Contains anywhere in the lower-cased path, checked in this
        /// order; a path such as "x.db\lib.xml" therefore selects SQLite before the .xml test is
        /// reached. When nothing matches, it returns false and leaves DatabaseType as it was. A
        /// null name throws NullReferenceException from ToLower.
        /// </summary>
        internal static bool SetDatabaseType(string fullFileName)
        {
            bool retVal = true;
            string fn = fullFileName.ToLower();
            if (fn.Contains(".mdb") || fn.Contains(".accdb"))
                DatabaseType = DbFileType.MS_Access;
            else if (fn.Contains(".db") || fn.Contains(".db3"))
                DatabaseType = DbFileType.SQLite;
            else if (fn.Contains(".xml"))
                DatabaseType = DbFileType.XML_Data;
            else if (fn.Contains(".mdf"))
                DatabaseType = DbFileType.SqlServer;
            else if (fn.Contains(".gdb"))
                DatabaseType = DbFileType.FireBird;
            else
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Builds a two-entry filter in the alternating description|pattern form that file dialogs
        /// take.
        /// </summary>
        internal static string GetFileDialogFilter()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SQLite Data Libraries (*.db)|*.db|");
            sb.Append("All Files (*.*)|*.*");
            return sb.ToString();
        }

        /// <summary>
        /// Maps each library kind to its enum value plus one, from 1 for MS_Access to 6 for
        /// FireBird; any other value gives 0.
        /// </summary>
        internal static int GetFileDialogFilterIndex()
        {
            switch (Database.DatabaseType)
            {
                case (DbFileType.MS_Access):
                    return 1;

                case (DbFileType.SQLite):
                    return 2;

                case (DbFileType.XML_Data):
                    return 3;
                
                case (DbFileType.SqlServer):
                    return 4;

                case (DbFileType.MySql):         
                    return 5;
                
                case (DbFileType.FireBird):
                    return 6;
                
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Sets the library kind from the name but does not check whether that succeeded, so an
        /// unrecognised extension keeps the previous kind. For SQLite it builds the connection
        /// string, giving "Data Source=lib.db; Version=3; Foreign Keys = True" for "lib.db", and a
        /// connection object that is not yet open. Other kinds return true with no connection made.
        /// </summary>
        public bool CreateConnection(string fileName)
        {
            try
            {
                SetDatabaseType(fileName);
                switch (Database.DatabaseType)
                {
                    case (DbFileType.SQLite):
                        {
                            // Set connection string
                            // We specify Version to use 3.
                            // We specify Foreign Keys = True to use foreign key constraints.
                            ConnectionString = "Data Source=" + fileName + "; Version=3; Foreign Keys = True";
                            // Create connection
                            SQLiteCn = new SqliteConnection(ConnectionString);
                            break;
                        }

                    default:
                        return true;                    
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Database::CreateConnection");
                return false;
            }
        }

        /// <summary>
        /// Opens the connection only when CreateConnection has made one. With no connection it
        /// still returns true, and later queries then have no open connection.
        /// </summary>
        public bool OpenConnection()
        {                                                                              
            try 
            {
                switch (Database.DatabaseType)
                {
                    case (DbFileType.SQLite):
                        {
                            if (SQLiteCn != null)
                                SQLiteCn.Open();
                            break;
                        }
                    default:
                        return true;
                }
                return true;
            }
            catch (Exception e)
            {
                {
                    // On failure, the message appends advice about installing a missing data
                    // provider or using the .db libraries instead.
                    string s = e.Message + "\n" +
                   "\n" +
                   "If the error message indicates that the 'Microsoft.ACE.OLEDB.12.0' data provider is not registered on your system you can either: " + "\n" +
                   "\n" +
                   "Download and install the 32 bit Access Database Engine 2010 Redistributable from Microsoft, OR... " + "\n" +
                   "\n" +
                   "Use the SQLite versions (*.db) of the same data libraries included with this installation.";
                    MessageBox.Show(s, "Database::OpenConnection");
                    return false;
                }
            }
        }

        /// <summary>
        /// Closes the connection, and with dispose true also clears the reference, so a later
        /// OpenConnection does nothing until CreateConnection runs again.
        /// </summary>
        internal bool CloseConnection(bool dispose)
        {                                                                            
            DialogResult result;

            try
            {
                switch (Database.DatabaseType)
                {
                    case (DbFileType.SQLite):
                        {
                            if (SQLiteCn != null)
                                SQLiteCn.Close();

                            if (dispose)
                                SQLiteCn = null;

                            break;
                        }

                    default:
                        return true;
                }
                return true;
            }
            catch (Exception e)
            {
                result = MessageBox.Show(e.Message, "Database::CloseConnection");
                return false;
            }
        }

        /// <summary>
        /// Counts Nuclides rows with Abund above zero, but the count does not affect the return
        /// value. The method returns true when the query runs and false when it throws, for example
        /// when the file has no Abund column or no connection was created. The layout built by
        /// MakeNew_MasterDataSet has an Abund column in Nuclides, while the target layout has none.
        /// Non-SQLite kinds return true.
        /// </summary>
        internal bool IsMaster()
        {
            string SQL = "SELECT COUNT(*) FROM Nuclides WHERE Abund >0";
            int trackCount = 0;
            try
            {
                switch (Database.DatabaseType)
                {
                    case (DbFileType.SQLite):
                        {
                            SqliteCommand cmd;
                            cmd = SQLiteCn.CreateCommand();
                            cmd.CommandText = SQL;
                            trackCount = Convert.ToInt32(cmd.ExecuteScalar());
                            break;
                        }
                    default:
                        return true;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// Returns a new DataSet that AddTable fills under tableName, or null when AddTable reports
        /// failure. For non-SQLite kinds AddTable fills nothing, so the DataSet comes back with no
        /// tables.
        /// </summary>
        internal DataSet GetDataSet(string tableName, string SQL)
        {
            try
            {
                DataSet ds = new DataSet();
                if (AddTable(ds, tableName, SQL))
                    return ds;
                else
                    return null;
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Database::GetDataSet");
                return null;
            }
        }

        /// <summary>
        /// Fills ds with the query result under tableName, allowing the command up to an hour (60 *
        /// 60 s). If ds already has a table of that name, Fill adds rows to it. Errors are shown in
        /// a message box and reported as false, and the adapter is disposed on both paths.
        /// </summary>
        internal bool AddTable(DataSet ds, string tableName, string SQL)
        {
            SqliteDataAdapter adapter = new SqliteDataAdapter();
            bool retVal = true;
            try
            {
                switch (Database.DatabaseType)
                {
                    case (DbFileType.SQLite):
                        {
                            // The command is bound to SQLiteCn as it stands. If that connection is
                            // closed, Fill opens it for the call and closes it again afterward.
                            adapter = new SqliteDataAdapter(new SqliteCommand(SQL, SQLiteCn) { CommandTimeout = 60 * 60});
                            adapter.Fill(ds, tableName);        // Takes DataSet and String
                            break;
                        }
                    default:
                        break;
                }
                retVal = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Database::AddTable");
                retVal = false;
            }
            adapter.Dispose();
            return retVal;
        }

        /// <summary>
        /// Provides a .NET data table for a particular data query
        /// </summary>
        /// <param name="sqlCmd"> the query sring of the data base command</param>
        /// <param name="dt">existing table, cleared before use</param>
        /// <returns></returns>
        internal DataTable ExecuteDataReader(string sqlCmd, DataTable dt)
        {
            while (dt.Rows.Count > 0) dt.Rows.Remove(dt.Rows[0]);          // Force the table to be empty
            while (dt.Columns.Count > 0) dt.Columns.Remove(dt.Columns[0]);

            // Rows are removed before columns, one at a time from the front, so dt arrives empty
            // of both and takes the query's own columns. A column used by a constraint, such as
            // the primary keys set in the layouts below, cannot be removed, so dt must not carry
            // one.
            return CommonExecuteDataReader(sqlCmd, dt);
        }

        internal DataTable ExecuteDataReader(string sqlCmd)
        {
            DataTable dt = new DataTable();

            // A fresh table, so the columns come only from the query.
            return CommonExecuteDataReader(sqlCmd, dt);
        }

        /// <summary>
        /// Builds dt from the reader: first one DataColumn per result field, with the reader's name
        /// and field type, then one row per record, with values copied by position. There is no try
        /// block, so SQL errors reach the caller, unlike in AddTable. A query returning two fields
        /// with the same name throws DuplicateNameException when the second column is added. An
        /// empty result yields columns and no rows, and for non-SQLite kinds dt comes back
        /// untouched.
        /// </summary>
        private DataTable CommonExecuteDataReader(string sqlCmd, DataTable dt)
        {
            SqliteCommand cmd;
            SqliteDataReader dr;
            int i;
            DataColumn col;
            DataRow row;
            switch (Database.DatabaseType)
            {
                case (DbFileType.SQLite):            // Start SQLite
                    {
                        cmd = new SqliteCommand(sqlCmd, SQLiteCn);
                        // ExecuteReader needs a connection that is already open; unlike Fill, it
                        // does not open one itself.
                        dr = cmd.ExecuteReader();
                        // Note: The following code iterates through MetaData Collection!
                        for (i = 0; i < dr.FieldCount; i++)
                        {
                            col = new DataColumn();
                            col.ColumnName = dr.GetName(i);
                            col.DataType = dr.GetFieldType(i);
                            dt.Columns.Add(col);
                        }

                        while (dr.Read())
                        {
                            row = dt.NewRow();
                            for (i = 0; i < dr.FieldCount; i++)
                                row[i] = dr[i];
                            dt.Rows.Add(row);
                        }
                        break;
                    } // End SQLite
            }// End switch
            return dt;
        }

        /// <summary>
        /// Runs a statement and returns the provider's count of affected rows, or 0 for non-SQLite
        /// kinds. Errors propagate to the caller.
        /// </summary>
        internal int ExecuteNonQuery(string sqlCmd)
        {
            int recordCount = 0;
            SqliteCommand cmd;
            switch (Database.DatabaseType)
            {
                case (DbFileType.SQLite):            // Start SQLite
                    {
                        cmd = new SqliteCommand(sqlCmd, SQLiteCn);
                        recordCount = cmd.ExecuteNonQuery();
                        break;
                    }// End SQLite case
            }// End switch
            return recordCount;
        }

        /// <summary>
        /// Returns -1 for non-SQLite kinds. tableName is placed into the SQL text exactly as
        /// written, so a name with spaces, like those used in MakeNew_MasterDataSet, must arrive
        /// already quoted.
        /// </summary>
        internal int RowCount(string tableName)
        {
            int count = -1;
            string SQL = "SELECT COUNT(*) FROM " + tableName;
            SqliteCommand cmd;
            switch (Database.DatabaseType)
            {
                case (DbFileType.SQLite):            // Start SQLite
                    {
                        cmd = SQLiteCn.CreateCommand();
                        cmd.CommandText = SQL;
                        count = Convert.ToInt32(cmd.ExecuteScalar());
                        break;
                    }// End SQLite case
            }// End switch

            return count;
        }

        // Pass a Database Connection
        internal static void SQLiteFastInsertMany(SqliteConnection conn)
        {
            // Inserts 100,000 rows into a table literally named tableName, from (0, 0) up to
            // (99999, 199998), with Field2 set to twice Field1. The inserts run inside one
            // transaction on a connection the caller has opened. If any insert throws, the
            // transaction is disposed without Commit and its inserts are rolled back.
            using (SqliteTransaction transaction = conn.BeginTransaction())
            {
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    // One command is reused for every row; the ? placeholders are bound by
                    // position, in the order the two parameters are added, and only their values
                    // change per row.
                    cmd.CommandText = "INSERT INTO tableName(Field1, Field2) VALUES(?, ?)";

                    SqliteParameter par1 = cmd.CreateParameter();
                    cmd.Parameters.Add(par1);

                    SqliteParameter par2 = cmd.CreateParameter();
                    cmd.Parameters.Add(par2);

                    for (int i = 0; i < 100000; i++)
                    {
                        par1.Value = i;
                        par2.Value = 2 * i;
                        cmd.ExecuteNonQuery();
                    }
                }

                transaction.Commit();
            }
        }

        /// <summary>
        /// Builds an empty target library layout: Header with one row, Nuclides keyed by ZA, and
        /// Alphas, Betas and Gammas, whose rows point to a nuclide through their own ZA column. No
        /// relations link the tables, so nothing checks that an emission's ZA exists in Nuclides.
        /// </summary>
        internal static DataSet MakeNewTargetDataSet()
        {
            DataSet ds = new DataSet();

            DataTable dt_header = new DataTable("Header");
            dt_header.Columns.Add("CreationDate", typeof(string));
            dt_header.Columns.Add("LastEdit", typeof(string));
            dt_header.Columns.Add("reserved", typeof(string));

            ds.Tables.Add(dt_header);
            // Table lookup by name ignores case when only one table matches, so "header" finds the
            // Header table added above.
            DataRow wrow = ds.Tables["header"].NewRow();
            // Only CreationDate is set, to the current local time as day, month abbreviation in
            // the current culture, year and 24-hour time, upper-cased. LastEdit and reserved stay
            // null.
            wrow["CreationDate"] = DateTime.Now.ToString("ddMMMyyyy HH:mm:ss").ToUpper();
            ds.Tables["header"].Rows.Add(wrow);

            DataTable dt_target = new DataTable("Nuclides");
            dt_target.Columns.Add("Isotope", typeof(string));
            dt_target.Columns.Add("ZA", typeof(int));
            dt_target.Columns.Add("Z", typeof(int));
            dt_target.Columns.Add("A", typeof(int));
            dt_target.Columns.Add("Halflife", typeof(float));
            dt_target.Columns.Add("HalflifeUnits", typeof(int));
            dt_target.Columns.Add("Uncertainty", typeof(float));
            dt_target.Columns.Add("Type", typeof(int));
            dt_target.Columns.Add("sType", typeof(string));
            dt_target.Columns.Add("D1", typeof(int));
            dt_target.Columns.Add("Br1", typeof(float));
            dt_target.Columns.Add("D2", typeof(int));
            dt_target.Columns.Add("Br2", typeof(float));
            dt_target.Columns.Add("D3", typeof(int));
            dt_target.Columns.Add("Br3", typeof(float));
            dt_target.Columns.Add("P1", typeof(int));
            dt_target.Columns.Add("P2", typeof(int));
            dt_target.Columns.Add("P3", typeof(int));
            dt_target.Columns.Add("F1", typeof(bool));
            dt_target.Columns.Add("F2", typeof(bool));
            dt_target.Columns.Add("F3", typeof(bool));
            dt_target.Columns.Add("F4", typeof(bool));
            dt_target.Columns.Add("F5", typeof(bool));
            dt_target.Columns.Add("F6", typeof(bool));
            dt_target.Columns.Add("F7", typeof(bool));
            dt_target.Columns.Add("F8", typeof(bool));
            dt_target.Columns.Add("F9", typeof(bool));
            dt_target.Columns.Add("F10", typeof(bool));
            dt_target.Columns.Add("F11", typeof(bool));
            dt_target.Columns.Add("F12", typeof(bool));
            dt_target.Columns.Add("F13", typeof(bool));
            dt_target.Columns.Add("F14", typeof(bool));
            dt_target.Columns.Add("F15", typeof(bool));
            dt_target.Columns.Add("F16", typeof(bool));
            dt_target.Columns.Add("DecayFactor", typeof(float));
            dt_target.Columns.Add("Reference", typeof(string));
            // Passing true makes ZA the primary key, so ZA cannot be null, and adding a second row
            // with the same ZA throws ConstraintException.
            dt_target.Constraints.Add("PK_Nuclides", dt_target.Columns["ZA"], true);

            ds.Tables.Add(dt_target);

            DataTable dt_alpha = new DataTable("Alphas");
            dt_alpha.Columns.Add("ZA", typeof(int));
            dt_alpha.Columns.Add("Energy", typeof(float));
            dt_alpha.Columns.Add("BranchingRatio", typeof(float));
            dt_alpha.Columns.Add("Ag1", typeof(float));
            dt_alpha.Columns.Add("Ag2", typeof(float));

            dt_alpha.Columns.Add("F1", typeof(bool));
            dt_alpha.Columns.Add("F2", typeof(bool));
            dt_alpha.Columns.Add("F3", typeof(bool));
            dt_alpha.Columns.Add("F4", typeof(bool));
            dt_alpha.Columns.Add("F5", typeof(bool));
            dt_alpha.Columns.Add("F6", typeof(bool));
            dt_alpha.Columns.Add("F7", typeof(bool));
            dt_alpha.Columns.Add("F8", typeof(bool));

            // The three index columns are plain integers with no constraint, and nothing here
            // fills them.
            dt_alpha.Columns.Add("SortIndex", typeof(int)); 
            dt_alpha.Columns.Add("IsotopeIndex", typeof(int)); 
            dt_alpha.Columns.Add("EnergyIndex", typeof(int)); 


            dt_alpha.Columns.Add("Reference", typeof(string));

            ds.Tables.Add(dt_alpha);

            DataTable dt_beta = new DataTable("Betas");
            dt_beta.Columns.Add("ZA", typeof(int));
            dt_beta.Columns.Add("Energy", typeof(float));
            dt_beta.Columns.Add("BranchingRatio", typeof(float));
            dt_beta.Columns.Add("AvgEnergy", typeof(float));

            dt_beta.Columns.Add("F1", typeof(bool));
            dt_beta.Columns.Add("F2", typeof(bool));
            dt_beta.Columns.Add("F3", typeof(bool));
            dt_beta.Columns.Add("F4", typeof(bool));
            dt_beta.Columns.Add("F5", typeof(bool));
            dt_beta.Columns.Add("F6", typeof(bool));
            dt_beta.Columns.Add("F7", typeof(bool));
            dt_beta.Columns.Add("F8", typeof(bool));

            dt_beta.Columns.Add("SortIndex", typeof(int)); 
            dt_beta.Columns.Add("IsotopeIndex", typeof(int)); 
            dt_beta.Columns.Add("EnergyIndex", typeof(int)); 

            dt_beta.Columns.Add("Reference", typeof(string));

            ds.Tables.Add(dt_beta);

            DataTable dt_gamma = new DataTable("Gammas");
            dt_gamma.Columns.Add("ZA", typeof(int));
            dt_gamma.Columns.Add("Energy", typeof(float));
            dt_gamma.Columns.Add("BranchingRatio", typeof(float));
            dt_gamma.Columns.Add("Ag1", typeof(float));
            dt_gamma.Columns.Add("Ag2", typeof(float));

            dt_gamma.Columns.Add("mBM", typeof(bool));
            dt_gamma.Columns.Add("F1", typeof(bool));
            dt_gamma.Columns.Add("F2", typeof(bool));
            dt_gamma.Columns.Add("F3", typeof(bool));
            dt_gamma.Columns.Add("F4", typeof(bool));
            dt_gamma.Columns.Add("F5", typeof(bool));
            dt_gamma.Columns.Add("F6", typeof(bool));
            dt_gamma.Columns.Add("F7", typeof(bool));
            dt_gamma.Columns.Add("F8", typeof(bool));

            dt_gamma.Columns.Add("SortIndex", typeof(int)); 
            dt_gamma.Columns.Add("IsotopeIndex", typeof(int)); 
            dt_gamma.Columns.Add("EnergyIndex", typeof(int)); 

            dt_gamma.Columns.Add("Reference", typeof(string));

            ds.Tables.Add(dt_gamma);

            return ds;
        }

        /// <summary>
        /// Builds the master library layout, which differs from the target layout in several ways.
        /// Its Header gets no row, and Nuclides is keyed by iZA rather than ZA and carries the
        /// Abund column that IsMaster queries. The emission tables have names with spaces and carry
        /// a Nuclide text column alongside iZA.
        /// </summary>
        internal static DataSet MakeNew_MasterDataSet()
        {
            DataSet ds = new DataSet();
            DataTable dt_header = new DataTable("Header");
            dt_header.Columns.Add("CreationDate", typeof(string));
            dt_header.Columns.Add("LastEdit", typeof(string));
            dt_header.Columns.Add("reserved", typeof(string));

            ds.Tables.Add(dt_header);

            DataTable dt_nuclides = new DataTable("Nuclides");
            dt_nuclides.Columns.Add("Isotope", typeof(string));
            dt_nuclides.Columns.Add("iZA", typeof(int));
            dt_nuclides.Columns.Add("Hlife", typeof(float));
            dt_nuclides.Columns.Add("iP1", typeof(int));
            dt_nuclides.Columns.Add("iP2", typeof(int));
            dt_nuclides.Columns.Add("iP3", typeof(int));
            dt_nuclides.Columns.Add("iP4", typeof(int));
            dt_nuclides.Columns.Add("iD1", typeof(int));
            dt_nuclides.Columns.Add("Br1", typeof(float));
            dt_nuclides.Columns.Add("iD2", typeof(int));
            dt_nuclides.Columns.Add("Br2", typeof(float));
            dt_nuclides.Columns.Add("iD3", typeof(int));
            dt_nuclides.Columns.Add("Br3", typeof(float));
            dt_nuclides.Columns.Add("iD4", typeof(int));
            dt_nuclides.Columns.Add("Br4", typeof(float));
            dt_nuclides.Columns.Add("Abund", typeof(float));
            dt_nuclides.Columns.Add("Th_Meta", typeof(float));
            dt_nuclides.Columns.Add("Th_Ground", typeof(float));
            dt_nuclides.Columns.Add("Res_Meta", typeof(float));
            dt_nuclides.Columns.Add("Res_Ground", typeof(float));
            dt_nuclides.Columns.Add("Refs", typeof(string));
            dt_nuclides.Columns.Add("Gen", typeof(string));
            dt_nuclides.Columns.Add("GenMap", typeof(int));
            dt_nuclides.Columns.Add("Jpi", typeof(string));
            dt_nuclides.Columns.Add("Isotopic_Mass", typeof(float));
            dt_nuclides.Columns.Add("Decay_Mode", typeof(string));
            dt_nuclides.Columns.Add("Q", typeof(float));
            dt_nuclides.Columns.Add("U233ThermalFissionYield", typeof(float));
            dt_nuclides.Columns.Add("U233FastFissionYield", typeof(float));
            dt_nuclides.Columns.Add("U235ThermalFissionYield", typeof(float));
            dt_nuclides.Columns.Add("U235FastFissionYield", typeof(float));
            dt_nuclides.Columns.Add("Pu239ThermalFissionYield", typeof(float));
            dt_nuclides.Columns.Add("Pu239FastFissionYield", typeof(float));
            dt_nuclides.Columns.Add("U233ThermalFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("U233FastFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("U235ThermalFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("U235FastFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("Pu239ThermalFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("Pu239FastFissionCumYield", typeof(float));
            dt_nuclides.Columns.Add("Reference", typeof(string));
            // Primary key on iZA, so iZA values must be unique and non-null.
            dt_nuclides.Constraints.Add("PK_Nuclides", dt_nuclides.Columns["iZA"], true);

            ds.Tables.Add(dt_nuclides);

            // The table name contains spaces, so any SQL built from it, as in RowCount, needs
            // quoting.
            DataTable dt_alpha = new DataTable("Alphas sorted by Nuclide");
            dt_alpha.Columns.Add("iZA", typeof(int));
            dt_alpha.Columns.Add("Energy", typeof(float));
            dt_alpha.Columns.Add("Br", typeof(float));
            dt_alpha.Columns.Add("Ag1", typeof(float));
            dt_alpha.Columns.Add("Ag2", typeof(float));
            dt_alpha.Columns.Add("Nuclide", typeof(string));
            dt_alpha.Columns.Add("Reference", typeof(string));

            
            ds.Tables.Add(dt_alpha);

            DataTable dt_beta = new DataTable("Betas sorted by Nuclide");
            dt_beta.Columns.Add("iZA", typeof(int));
            dt_beta.Columns.Add("Energy", typeof(float));
            dt_beta.Columns.Add("Br", typeof(float));
            dt_beta.Columns.Add("AvgEnergy", typeof(float));
            dt_beta.Columns.Add("Spare", typeof(string));
            dt_beta.Columns.Add("Nuclide", typeof(string));
            dt_beta.Columns.Add("Reference", typeof(string));
            
            ds.Tables.Add(dt_beta);

            DataTable dt_gamma = new DataTable("Gamma Rays sorted by Nuclide");
            dt_gamma.Columns.Add("iZA", typeof(int));
            dt_gamma.Columns.Add("Energy", typeof(float));
            dt_gamma.Columns.Add("Br", typeof(float));
            dt_gamma.Columns.Add("BrError", typeof(float));
            dt_gamma.Columns.Add("BrCodes", typeof(string));
            dt_gamma.Columns.Add("BrMap", typeof(int));
            dt_gamma.Columns.Add("Ag1", typeof(float));
            dt_gamma.Columns.Add("PP1", typeof(float));
            dt_gamma.Columns.Add("HL1", typeof(float));
            dt_gamma.Columns.Add("Ag2", typeof(float));
            dt_gamma.Columns.Add("PP2", typeof(float));
            dt_gamma.Columns.Add("HL2", typeof(float));
            dt_gamma.Columns.Add("Ag3", typeof(float));
            dt_gamma.Columns.Add("PP3", typeof(float));
            dt_gamma.Columns.Add("HL3", typeof(float));
            dt_gamma.Columns.Add("Ag4", typeof(float));
            dt_gamma.Columns.Add("PP4", typeof(float));
            dt_gamma.Columns.Add("HL4", typeof(float));

            dt_gamma.Columns.Add("Type", typeof(string));
            dt_gamma.Columns.Add("Xtype", typeof(string));
            dt_gamma.Columns.Add("ICC", typeof(string));
            dt_gamma.Columns.Add("Mult", typeof(string));
            dt_gamma.Columns.Add("M_M", typeof(string));
            dt_gamma.Columns.Add("Reference", typeof(string));
            
            ds.Tables.Add(dt_gamma);
            return ds;
        }
    }
}
