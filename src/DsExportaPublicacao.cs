/*
 * Holds publication records for export in a DataSet subclass with a single table, TbPublicacao, of
 * fifteen typed columns, so callers read and write rows through properties instead of column names
 * and casts. The DataSet caches a reference to its table, the table caches its fifteen DataColumn
 * objects, and each row caches its owning table; row getters reach values through those cached
 * columns. Construction, binary deserialization, XML reading and cloning all finish by rebuilding
 * these caches through InitVars, and a handler on the Tables and Relations collections re-runs
 * InitVars whenever an item is removed. The table re-raises the base row events as typed events
 * that carry the typed row and its action.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace ZALVERIX
{
    /// <summary>
    /// DataSet tipado com a tabela TbPublicacao usada na exportação das publicações
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [ToolboxItem(true)]
    public class DsExportaPublicacao : DataSet
    {
        /// <summary>
        /// Cached reference to the table named TbPublicacao. InitVars refreshes it after
        /// deserialization, cloning or a removal, and it becomes null when no table of that name is
        /// present.
        /// </summary>
        private TbPublicacaoDataTable tableTbPublicacao;

        /// <summary>
        /// Builds the schema in code through InitClass, then subscribes SchemaChanged so the cached
        /// references are re-read if a table or relation is later removed.
        /// </summary>
        public DsExportaPublicacao()
        {
            InitClass();
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(SchemaChanged);
            Tables.CollectionChanged += schemaChangedHandler;
            Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Runs when the DataSet is restored by binary serialization. The schema arrives as an XSD
        /// string stored under XmlSchema. When that string is present, the table is rebuilt from
        /// it; otherwise the schema defined in InitClass is used. In both cases
        /// GetSerializationData then loads the serialized contents.
        /// </summary>
        protected DsExportaPublicacao(SerializationInfo info, StreamingContext context)
        {
            string strSchema = (string)info.GetValue("XmlSchema", typeof(string));
            if (strSchema != null)
            {
                // The schema is first read into a plain DataSet, so its table and DataSet settings
                // can be copied before anything is merged into this instance.
                DataSet ds = new DataSet();
                XmlTextReader schemaReader = new XmlTextReader(new StringReader(strSchema));
                // With no resolver, the reader does not fetch external resources named in the
                // schema text.
                schemaReader.XmlResolver = null;
                ds.ReadXmlSchema(schemaReader);
                // Only a table named TbPublicacao becomes the typed table. It is added before
                // Merge, so Merge fills this typed table by name instead of adding a plain table.
                if (ds.Tables["TbPublicacao"] != null)
                {
                    Tables.Add(new TbPublicacaoDataTable(ds.Tables["TbPublicacao"]));
                }
                // DataSet-level settings are taken from the stored schema, so the restored DataSet
                // keeps the name, namespace, locale and case rules it was saved with instead of
                // the InitClass defaults.
                DataSetName = ds.DataSetName;
                Prefix = ds.Prefix;
                Namespace = ds.Namespace;
                Locale = ds.Locale;
                CaseSensitive = ds.CaseSensitive;
                EnforceConstraints = ds.EnforceConstraints;
                // The typed table was added without columns, so Merge with MissingSchemaAction.Add
                // supplies its columns and constraints, plus any other tables in the schema.
                Merge(ds, false, MissingSchemaAction.Add);
                // This must follow Merge: only then do the columns exist, so the cached column
                // fields receive real references instead of null.
                InitVars();
            }
            else
            {
                InitClass();
            }
            // Reads the serialized data from info into the tables set up above, which is why the
            // schema steps come first.
            GetSerializationData(info, context);
            CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(SchemaChanged);
            Tables.CollectionChanged += schemaChangedHandler;
            Relations.CollectionChanged += schemaChangedHandler;
        }

        /// <summary>
        /// Returns the cached field, so it reflects whatever InitVars last found. After the table
        /// is removed from Tables, it returns null.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TbPublicacaoDataTable TbPublicacao
        {
            get { return tableTbPublicacao; }
        }

        /// <summary>
        /// base.Clone produces an instance of this type with the schema but no rows. InitVars then
        /// points the copy's cached table and column fields at the copy's own objects instead of
        /// the original's.
        /// </summary>
        public override DataSet Clone()
        {
            DsExportaPublicacao cln = (DsExportaPublicacao)base.Clone();
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Returning false keeps the Tables collection from being persisted as its own property.
        /// The table is recreated from the schema instead, as the deserializing constructor and
        /// ReadXmlSerializable do.
        /// </summary>
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        /// <summary>
        /// Reads schema and data from XML in the same sequence as the deserializing constructor:
        /// read into a plain DataSet, add a typed table named TbPublicacao if one exists, copy the
        /// DataSet settings, merge, then rebuild the caches.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader)
        {
            // Reset clears the table built by InitClass, so adding the typed table below meets no
            // name clash.
            Reset();
            DataSet ds = new DataSet();
            ds.ReadXml(reader);
            if (ds.Tables["TbPublicacao"] != null)
            {
                Tables.Add(new TbPublicacaoDataTable(ds.Tables["TbPublicacao"]));
            }
            DataSetName = ds.DataSetName;
            Prefix = ds.Prefix;
            Namespace = ds.Namespace;
            Locale = ds.Locale;
            CaseSensitive = ds.CaseSensitive;
            EnforceConstraints = ds.EnforceConstraints;
            // Because ReadXml loaded both schema and data into ds, this Merge brings rows as well
            // as columns into the typed table.
            Merge(ds, false, MissingSchemaAction.Add);
            InitVars();
        }

        /// <summary>
        /// Writes this DataSet's schema as XSD into memory, rewinds the stream and parses it back
        /// as an XmlSchema. Without the rewind to position 0, the reader would start at the end of
        /// the stream and find no content.
        /// </summary>
        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            // A null encoding makes the writer use UTF-8.
            WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }

        /// <summary>
        /// Re-reads the table field by name and, when that table exists, has it re-read its column
        /// fields. Every path that replaces the schema calls this. A missing table leaves the field
        /// null and skips the column step.
        /// </summary>
        internal void InitVars()
        {
            tableTbPublicacao = (TbPublicacaoDataTable)Tables["TbPublicacao"];
            if (tableTbPublicacao != null)
            {
                tableTbPublicacao.InitVars();
            }
        }

        /// <summary>
        /// Default schema: DataSet name, empty prefix, namespace, an en-US locale so sorting,
        /// comparison and expression parsing do not depend on the machine culture, case-insensitive
        /// comparisons and enforced constraints. It then creates the typed table and adds it.
        /// </summary>
        private void InitClass()
        {
            DataSetName = "DsExportaPublicacao";
            Prefix = "";
            Namespace = "http://tempuri.org/DsExportaPublicacao.xsd";
            Locale = new CultureInfo("en-US");
            CaseSensitive = false;
            EnforceConstraints = true;
            tableTbPublicacao = new TbPublicacaoDataTable();
            Tables.Add(tableTbPublicacao);
        }

        /// <summary>
        /// Returning false keeps the TbPublicacao property from being written by design-time
        /// serialization; InitClass recreates the table instead.
        /// </summary>
        private bool ShouldSerializeTbPublicacao()
        {
            return false;
        }

        /// <summary>
        /// Only removals act here, because the cached table and column fields could otherwise point
        /// at objects no longer in the DataSet. Additions and refreshes leave the caches unchanged.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                InitVars();
            }
        }

        /// <summary>
        /// Handler signature shared by the table's four typed row events.
        /// </summary>
        public delegate void TbPublicacaoRowChangeEventHandler(object sender, TbPublicacaoRowChangeEvent e);

        /// <summary>
        /// DataTable subclass with a fixed column set whose rows are all TbPublicacaoRow. Its
        /// column references are cached in fields, so row properties index by DataColumn instead of
        /// looking up names.
        /// </summary>
        [DebuggerStepThrough]
        public class TbPublicacaoDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// Cached columns, set by InitClass when the table builds its own columns or by
            /// InitVars when the columns come from a merge or clone.
            /// </summary>
            private DataColumn columnDataPublicacao;
            private DataColumn columnNumeroProcesso;
            private DataColumn columnProcessoPublicacao;
            private DataColumn columnNomeVinculo;
            private DataColumn columnOABNumero;
            private DataColumn columnEdicaoDiario;
            private DataColumn columnDescricaoDiario;
            private DataColumn columnPaginaInicial;
            private DataColumn columnPaginaFinal;
            private DataColumn columnCidadePublicacao;
            private DataColumn columnOrgaoDescricao;
            private DataColumn columnVaraDescricao;
            private DataColumn columnDespachoPublicacao;
            private DataColumn columnCodPublicacao;
            private DataColumn columnDataDivulgacao;

            /// <summary>
            /// Creates a table named TbPublicacao and adds its fifteen columns.
            /// </summary>
            internal TbPublicacaoDataTable()
                : base("TbPublicacao")
            {
                InitClass();
            }

            /// <summary>
            /// Copies only table-level settings from a table read out of a schema, not its columns.
            /// The caller merges the columns in afterward and then calls InitVars. The source table
            /// must belong to a DataSet, because that DataSet's properties are read here.
            /// </summary>
            internal TbPublicacaoDataTable(DataTable table)
                : base(table.TableName)
            {
                // Case sensitivity, locale and namespace are copied only when the source table
                // overrides its DataSet's values. Otherwise this table keeps inheriting them from
                // the DataSet it joins.
                if (table.CaseSensitive != table.DataSet.CaseSensitive)
                {
                    CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their string names, not as objects.
                if (table.Locale.ToString() != table.DataSet.Locale.ToString())
                {
                    Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace)
                {
                    Namespace = table.Namespace;
                }
                Prefix = table.Prefix;
                MinimumCapacity = table.MinimumCapacity;
                DisplayExpression = table.DisplayExpression;
            }

            /// <summary>
            /// Counts every entry in Rows, including rows marked deleted but not yet accepted.
            /// </summary>
            [Browsable(false)]
            public int Count
            {
                get { return Rows.Count; }
            }

            internal DataColumn DataPublicacaoColumn
            {
                get { return columnDataPublicacao; }
            }

            internal DataColumn NumeroProcessoColumn
            {
                get { return columnNumeroProcesso; }
            }

            internal DataColumn ProcessoPublicacaoColumn
            {
                get { return columnProcessoPublicacao; }
            }

            internal DataColumn NomeVinculoColumn
            {
                get { return columnNomeVinculo; }
            }

            internal DataColumn OABNumeroColumn
            {
                get { return columnOABNumero; }
            }

            internal DataColumn EdicaoDiarioColumn
            {
                get { return columnEdicaoDiario; }
            }

            internal DataColumn DescricaoDiarioColumn
            {
                get { return columnDescricaoDiario; }
            }

            internal DataColumn PaginaInicialColumn
            {
                get { return columnPaginaInicial; }
            }

            internal DataColumn PaginaFinalColumn
            {
                get { return columnPaginaFinal; }
            }

            internal DataColumn CidadePublicacaoColumn
            {
                get { return columnCidadePublicacao; }
            }

            internal DataColumn OrgaoDescricaoColumn
            {
                get { return columnOrgaoDescricao; }
            }

            internal DataColumn VaraDescricaoColumn
            {
                get { return columnVaraDescricao; }
            }

            internal DataColumn DespachoPublicacaoColumn
            {
                get { return columnDespachoPublicacao; }
            }

            internal DataColumn CodPublicacaoColumn
            {
                get { return columnCodPublicacao; }
            }

            internal DataColumn DataDivulgacaoColumn
            {
                get { return columnDataDivulgacao; }
            }

            /// <summary>
            /// Casts the row at a zero-based position. An index outside the range throws from Rows.
            /// </summary>
            public TbPublicacaoRow this[int index]
            {
                get { return (TbPublicacaoRow)Rows[index]; }
            }

            /// <summary>
            /// The On... overrides below raise these four events after the base events, and only
            /// when a handler is attached.
            /// </summary>
            public event TbPublicacaoRowChangeEventHandler TbPublicacaoRowChanged;

            public event TbPublicacaoRowChangeEventHandler TbPublicacaoRowChanging;

            public event TbPublicacaoRowChangeEventHandler TbPublicacaoRowDeleted;

            public event TbPublicacaoRowChangeEventHandler TbPublicacaoRowDeleting;

            /// <summary>
            /// Adds a row already built, normally one from NewTbPublicacaoRow. A row that belongs
            /// to another table makes Rows.Add throw.
            /// </summary>
            public void AddTbPublicacaoRow(TbPublicacaoRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Builds and adds a row in one call. Values are assigned to columns by position, so
            /// this order must match the order in InitClass. For example, the sixth value,
            /// EdicaoDiario, lands in the sixth column, which is typed int. Reordering either the
            /// columns or this array would put values in the wrong columns or fail conversion.
            /// </summary>
            public TbPublicacaoRow AddTbPublicacaoRow(DateTime DataPublicacao, string NumeroProcesso, string ProcessoPublicacao, string NomeVinculo, string OABNumero, int EdicaoDiario, string DescricaoDiario, int PaginaInicial, int PaginaFinal, string CidadePublicacao, string OrgaoDescricao, string VaraDescricao, string DespachoPublicacao, string CodPublicacao, DateTime DataDivulgacao)
            {
                TbPublicacaoRow rowTbPublicacao = (TbPublicacaoRow)NewRow();
                rowTbPublicacao.ItemArray = new object[]
                {
                    DataPublicacao,
                    NumeroProcesso,
                    ProcessoPublicacao,
                    NomeVinculo,
                    OABNumero,
                    EdicaoDiario,
                    DescricaoDiario,
                    PaginaInicial,
                    PaginaFinal,
                    CidadePublicacao,
                    OrgaoDescricao,
                    VaraDescricao,
                    DespachoPublicacao,
                    CodPublicacao,
                    DataDivulgacao
                };
                // Adding raises the changing and changed notifications with action Add, and these
                // reach the typed events.
                Rows.Add(rowTbPublicacao);
                return rowTbPublicacao;
            }

            /// <summary>
            /// Enables foreach over the table. Items come out as DataRow and can be cast to
            /// TbPublicacaoRow.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }

            /// <summary>
            /// base.Clone builds the new table through CreateInstance, so the copy is typed.
            /// InitVars then binds the copy's column fields to its own columns.
            /// </summary>
            public override DataTable Clone()
            {
                TbPublicacaoDataTable cln = (TbPublicacaoDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            /// <summary>
            /// The base class calls this when it needs a new empty table of this type, such as
            /// during Clone.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new TbPublicacaoDataTable();
            }

            /// <summary>
            /// Looks up each column by name. A missing column leaves its field null, and the row
            /// property that uses it then fails.
            /// </summary>
            internal void InitVars()
            {
                columnDataPublicacao = Columns["DataPublicacao"];
                columnNumeroProcesso = Columns["NumeroProcesso"];
                columnProcessoPublicacao = Columns["ProcessoPublicacao"];
                columnNomeVinculo = Columns["NomeVinculo"];
                columnOABNumero = Columns["OABNumero"];
                columnEdicaoDiario = Columns["EdicaoDiario"];
                columnDescricaoDiario = Columns["DescricaoDiario"];
                columnPaginaInicial = Columns["PaginaInicial"];
                columnPaginaFinal = Columns["PaginaFinal"];
                columnCidadePublicacao = Columns["CidadePublicacao"];
                columnOrgaoDescricao = Columns["OrgaoDescricao"];
                columnVaraDescricao = Columns["VaraDescricao"];
                columnDespachoPublicacao = Columns["DespachoPublicacao"];
                columnCodPublicacao = Columns["CodPublicacao"];
                columnDataDivulgacao = Columns["DataDivulgacao"];
            }

            /// <summary>
            /// Creates the columns in the fixed order that AddTbPublicacaoRow relies on.
            /// MappingType.Element writes each column as a child element in XML. No column sets
            /// AllowDBNull or a default value, so every column accepts DBNull.
            /// </summary>
            private void InitClass()
            {
                columnDataPublicacao = new DataColumn("DataPublicacao", typeof(DateTime), null, MappingType.Element);
                Columns.Add(columnDataPublicacao);
                columnNumeroProcesso = new DataColumn("NumeroProcesso", typeof(string), null, MappingType.Element);
                Columns.Add(columnNumeroProcesso);
                columnProcessoPublicacao = new DataColumn("ProcessoPublicacao", typeof(string), null, MappingType.Element);
                Columns.Add(columnProcessoPublicacao);
                columnNomeVinculo = new DataColumn("NomeVinculo", typeof(string), null, MappingType.Element);
                Columns.Add(columnNomeVinculo);
                columnOABNumero = new DataColumn("OABNumero", typeof(string), null, MappingType.Element);
                Columns.Add(columnOABNumero);
                columnEdicaoDiario = new DataColumn("EdicaoDiario", typeof(int), null, MappingType.Element);
                Columns.Add(columnEdicaoDiario);
                columnDescricaoDiario = new DataColumn("DescricaoDiario", typeof(string), null, MappingType.Element);
                Columns.Add(columnDescricaoDiario);
                columnPaginaInicial = new DataColumn("PaginaInicial", typeof(int), null, MappingType.Element);
                Columns.Add(columnPaginaInicial);
                columnPaginaFinal = new DataColumn("PaginaFinal", typeof(int), null, MappingType.Element);
                Columns.Add(columnPaginaFinal);
                columnCidadePublicacao = new DataColumn("CidadePublicacao", typeof(string), null, MappingType.Element);
                Columns.Add(columnCidadePublicacao);
                columnOrgaoDescricao = new DataColumn("OrgaoDescricao", typeof(string), null, MappingType.Element);
                Columns.Add(columnOrgaoDescricao);
                columnVaraDescricao = new DataColumn("VaraDescricao", typeof(string), null, MappingType.Element);
                Columns.Add(columnVaraDescricao);
                columnDespachoPublicacao = new DataColumn("DespachoPublicacao", typeof(string), null, MappingType.Element);
                Columns.Add(columnDespachoPublicacao);
                columnCodPublicacao = new DataColumn("CodPublicacao", typeof(string), null, MappingType.Element);
                Columns.Add(columnCodPublicacao);
                columnDataDivulgacao = new DataColumn("DataDivulgacao", typeof(DateTime), null, MappingType.Element);
                Columns.Add(columnDataDivulgacao);
            }

            /// <summary>
            /// Returns a detached row with this table's columns. It is not in Rows until it is
            /// added.
            /// </summary>
            public TbPublicacaoRow NewTbPublicacaoRow()
            {
                return (TbPublicacaoRow)NewRow();
            }

            /// <summary>
            /// The base class calls this for every new row, so each row in the table is a
            /// TbPublicacaoRow. GetRowType below names the same class.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new TbPublicacaoRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TbPublicacaoRow);
            }

            /// <summary>
            /// The base handler runs first, so untyped listeners are notified before the typed
            /// event fires. The other three overrides follow the same order.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (TbPublicacaoRowChanged != null)
                {
                    TbPublicacaoRowChanged(this, new TbPublicacaoRowChangeEvent((TbPublicacaoRow)e.Row, e.Action));
                }
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (TbPublicacaoRowChanging != null)
                {
                    TbPublicacaoRowChanging(this, new TbPublicacaoRowChangeEvent((TbPublicacaoRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (TbPublicacaoRowDeleted != null)
                {
                    TbPublicacaoRowDeleted(this, new TbPublicacaoRowChangeEvent((TbPublicacaoRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (TbPublicacaoRowDeleting != null)
                {
                    TbPublicacaoRowDeleting(this, new TbPublicacaoRowChangeEvent((TbPublicacaoRow)e.Row, e.Action));
                }
            }

            /// <summary>
            /// Rows.Remove drops the row outright, the same as Delete followed by AcceptChanges, so
            /// no Deleted row stays behind for later change tracking.
            /// </summary>
            public void RemoveTbPublicacaoRow(TbPublicacaoRow row)
            {
                Rows.Remove(row);
            }
        }

        /// <summary>
        /// Row with one typed property per column, plus an IsXNull and SetXNull pair for each
        /// column.
        /// </summary>
        [DebuggerStepThrough]
        public class TbPublicacaoRow : DataRow
        {
            private TbPublicacaoDataTable tableTbPublicacao;

            internal TbPublicacaoRow(DataRowBuilder rb)
                : base(rb)
            {
                // Rows are created only through NewRowFromBuilder, so Table is always the typed
                // table here, and the cast holds.
                tableTbPublicacao = (TbPublicacaoDataTable)Table;
            }

            /// <summary>
            /// Reading a DBNull value fails the cast and is rethrown as StrongTypingException, so
            /// callers check IsDataPublicacaoNull first. A DateTime cannot carry null, so
            /// SetDataPublicacaoNull is the way to clear it.
            /// </summary>
            public DateTime DataPublicacao
            {
                get
                {
                    try
                    {
                        return (DateTime)this[tableTbPublicacao.DataPublicacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.DataPublicacaoColumn] = value; }
            }

            /// <summary>
            /// Same pattern as the other string properties: a DBNull value throws
            /// StrongTypingException on read, so use IsNumeroProcessoNull to test for it first.
            /// </summary>
            public string NumeroProcesso
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.NumeroProcessoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.NumeroProcessoColumn] = value; }
            }

            public string ProcessoPublicacao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.ProcessoPublicacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.ProcessoPublicacaoColumn] = value; }
            }

            public string NomeVinculo
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.NomeVinculoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.NomeVinculoColumn] = value; }
            }

            public string OABNumero
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.OABNumeroColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.OABNumeroColumn] = value; }
            }

            /// <summary>
            /// An int cannot hold null, so an empty edition number is stored with
            /// SetEdicaoDiarioNull and detected with IsEdicaoDiarioNull.
            /// </summary>
            public int EdicaoDiario
            {
                get
                {
                    try
                    {
                        return (int)this[tableTbPublicacao.EdicaoDiarioColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.EdicaoDiarioColumn] = value; }
            }

            public string DescricaoDiario
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.DescricaoDiarioColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.DescricaoDiarioColumn] = value; }
            }

            /// <summary>
            /// PaginaInicial and PaginaFinal are independent columns; nothing here checks that the
            /// first page is not greater than the last.
            /// </summary>
            public int PaginaInicial
            {
                get
                {
                    try
                    {
                        return (int)this[tableTbPublicacao.PaginaInicialColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.PaginaInicialColumn] = value; }
            }

            public int PaginaFinal
            {
                get
                {
                    try
                    {
                        return (int)this[tableTbPublicacao.PaginaFinalColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.PaginaFinalColumn] = value; }
            }

            public string CidadePublicacao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.CidadePublicacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.CidadePublicacaoColumn] = value; }
            }

            public string OrgaoDescricao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.OrgaoDescricaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.OrgaoDescricaoColumn] = value; }
            }

            public string VaraDescricao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.VaraDescricaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.VaraDescricaoColumn] = value; }
            }

            public string DespachoPublicacao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.DespachoPublicacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.DespachoPublicacaoColumn] = value; }
            }

            public string CodPublicacao
            {
                get
                {
                    try
                    {
                        return (string)this[tableTbPublicacao.CodPublicacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.CodPublicacaoColumn] = value; }
            }

            /// <summary>
            /// Like DataPublicacao, a DBNull value makes the getter throw; SetDataDivulgacaoNull
            /// clears the column.
            /// </summary>
            public DateTime DataDivulgacao
            {
                get
                {
                    try
                    {
                        return (DateTime)this[tableTbPublicacao.DataDivulgacaoColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("Cannot get value because it is DBNull.", e);
                    }
                }
                set { this[tableTbPublicacao.DataDivulgacaoColumn] = value; }
            }

            /// <summary>
            /// Checks the stored value for DBNull through the cached column, without the cast that
            /// makes the getter throw.
            /// </summary>
            public bool IsDataPublicacaoNull()
            {
                return IsNull(tableTbPublicacao.DataPublicacaoColumn);
            }

            /// <summary>
            /// Stores DBNull, which the typed setter cannot do for a DateTime. Like any assignment
            /// to the row, this raises the change events.
            /// </summary>
            public void SetDataPublicacaoNull()
            {
                this[tableTbPublicacao.DataPublicacaoColumn] = Convert.DBNull;
            }

            public bool IsNumeroProcessoNull()
            {
                return IsNull(tableTbPublicacao.NumeroProcessoColumn);
            }

            public void SetNumeroProcessoNull()
            {
                this[tableTbPublicacao.NumeroProcessoColumn] = Convert.DBNull;
            }

            public bool IsProcessoPublicacaoNull()
            {
                return IsNull(tableTbPublicacao.ProcessoPublicacaoColumn);
            }

            public void SetProcessoPublicacaoNull()
            {
                this[tableTbPublicacao.ProcessoPublicacaoColumn] = Convert.DBNull;
            }

            public bool IsNomeVinculoNull()
            {
                return IsNull(tableTbPublicacao.NomeVinculoColumn);
            }

            public void SetNomeVinculoNull()
            {
                this[tableTbPublicacao.NomeVinculoColumn] = Convert.DBNull;
            }

            public bool IsOABNumeroNull()
            {
                return IsNull(tableTbPublicacao.OABNumeroColumn);
            }

            public void SetOABNumeroNull()
            {
                this[tableTbPublicacao.OABNumeroColumn] = Convert.DBNull;
            }

            public bool IsEdicaoDiarioNull()
            {
                return IsNull(tableTbPublicacao.EdicaoDiarioColumn);
            }

            public void SetEdicaoDiarioNull()
            {
                this[tableTbPublicacao.EdicaoDiarioColumn] = Convert.DBNull;
            }

            public bool IsDescricaoDiarioNull()
            {
                return IsNull(tableTbPublicacao.DescricaoDiarioColumn);
            }

            public void SetDescricaoDiarioNull()
            {
                this[tableTbPublicacao.DescricaoDiarioColumn] = Convert.DBNull;
            }

            public bool IsPaginaInicialNull()
            {
                return IsNull(tableTbPublicacao.PaginaInicialColumn);
            }

            public void SetPaginaInicialNull()
            {
                this[tableTbPublicacao.PaginaInicialColumn] = Convert.DBNull;
            }

            public bool IsPaginaFinalNull()
            {
                return IsNull(tableTbPublicacao.PaginaFinalColumn);
            }

            public void SetPaginaFinalNull()
            {
                this[tableTbPublicacao.PaginaFinalColumn] = Convert.DBNull;
            }

            public bool IsCidadePublicacaoNull()
            {
                return IsNull(tableTbPublicacao.CidadePublicacaoColumn);
            }

            public void SetCidadePublicacaoNull()
            {
                this[tableTbPublicacao.CidadePublicacaoColumn] = Convert.DBNull;
            }

            public bool IsOrgaoDescricaoNull()
            {
                return IsNull(tableTbPublicacao.OrgaoDescricaoColumn);
            }

            public void SetOrgaoDescricaoNull()
            {
                this[tableTbPublicacao.OrgaoDescricaoColumn] = Convert.DBNull;
            }

            public bool IsVaraDescricaoNull()
            {
                return IsNull(tableTbPublicacao.VaraDescricaoColumn);
            }

            public void SetVaraDescricaoNull()
            {
                this[tableTbPublicacao.VaraDescricaoColumn] = Convert.DBNull;
            }

            public bool IsDespachoPublicacaoNull()
            {
                return IsNull(tableTbPublicacao.DespachoPublicacaoColumn);
            }

            public void SetDespachoPublicacaoNull()
            {
                this[tableTbPublicacao.DespachoPublicacaoColumn] = Convert.DBNull;
            }

            public bool IsCodPublicacaoNull()
            {
                return IsNull(tableTbPublicacao.CodPublicacaoColumn);
            }

            public void SetCodPublicacaoNull()
            {
                this[tableTbPublicacao.CodPublicacaoColumn] = Convert.DBNull;
            }

            public bool IsDataDivulgacaoNull()
            {
                return IsNull(tableTbPublicacao.DataDivulgacaoColumn);
            }

            public void SetDataDivulgacaoNull()
            {
                this[tableTbPublicacao.DataDivulgacaoColumn] = Convert.DBNull;
            }
        }

        /// <summary>
        /// Carries the typed row and the DataRowAction to handlers of the four typed events.
        /// </summary>
        [DebuggerStepThrough]
        public class TbPublicacaoRowChangeEvent : EventArgs
        {
            private TbPublicacaoRow eventRow;
            private DataRowAction eventAction;

            /// <summary>
            /// Both values are stored as passed.
            /// </summary>
            public TbPublicacaoRowChangeEvent(TbPublicacaoRow row, DataRowAction action)
            {
                eventRow = row;
                eventAction = action;
            }

            public TbPublicacaoRow Row
            {
                get { return eventRow; }
            }

            public DataRowAction Action
            {
                get { return eventAction; }
            }
        }
    }
}
