/*
 * Offers existence checks for named records in the drawing database, and write access to Civil 3D
 * label and marker styles. Each check opens its table read-only in its own transaction and returns
 * a bool. All the checks except LinetypeExists use the active document's database, while
 * LinetypeExists takes the document as a parameter. BlockExists goes through GetTableRecordId, so
 * an erased block record does not count as existing. The two style getters depend on a transaction
 * the caller already has open.
 */
namespace PrivaNex.Civil3D.Styles.FindReplace
{
	using Autodesk.AutoCAD.DatabaseServices;
	using Autodesk.AutoCAD.EditorInput;
	using Autodesk.Civil.DatabaseServices.Styles;
	using PrivaNex.AutoCAD;

	internal class Utilities
	{
		internal static bool TextStyleExists(string styleName)
		{
			bool returnBool = false;

			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (Autodesk.AutoCAD.DatabaseServices.TextStyleTable textStyleTable = (Autodesk.AutoCAD.DatabaseServices.TextStyleTable)tr.GetObject(PrivaNex.AutoCAD.Active.Database.TextStyleTableId, OpenMode.ForRead))
			{
				if (textStyleTable.Has(styleName))
					returnBool = true;

				// Committing a read-only transaction just ends it, since nothing was changed.
				tr.Commit();
			}

			return returnBool;
		}

		internal static bool LayerExists(string layerName)
		{
			bool returnBool = false;

			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (Autodesk.AutoCAD.DatabaseServices.LayerTable layerTable = (Autodesk.AutoCAD.DatabaseServices.LayerTable)tr.GetObject(PrivaNex.AutoCAD.Active.Database.LayerTableId, OpenMode.ForRead))
			{
				if (layerTable.Has(layerName))
					returnBool = true;

				tr.Commit();
			}

			return returnBool;
		}

		internal static bool BlockExists(string styleName)
		{
			bool returnBool = false;

			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
			using (Autodesk.AutoCAD.DatabaseServices.BlockTable blockTable = (Autodesk.AutoCAD.DatabaseServices.BlockTable)tr.GetObject(PrivaNex.AutoCAD.Active.Database.BlockTableId, OpenMode.ForRead))
			{
				// A non-null id means a live, non-erased record was found under that name.
				if (!GetTableRecordId(blockTable.Id, styleName).IsNull)
				{
					returnBool = true;
				}

				tr.Commit();
			}

			return returnBool;
		}

		internal static bool LinetypeExists(Autodesk.AutoCAD.ApplicationServices.Document acadDocument, string name)
		{
			bool returnBool = false;

			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acadDocument.Database.TransactionManager.StartTransaction())
			using (Autodesk.AutoCAD.DatabaseServices.LinetypeTable linetypeTable = (Autodesk.AutoCAD.DatabaseServices.LinetypeTable)tr.GetObject(acadDocument.Database.LinetypeTableId, OpenMode.ForRead))
			{
				if (linetypeTable.Has(name))
					returnBool = true;

				tr.Commit();
			}

			return returnBool;
		}

		internal static bool PlotStyleExists(string name)
		{
			bool returnBool = false;

			// ByLayer and ByBlock pass without a dictionary lookup. The test is case-sensitive, so
			// "BYLAYER" goes on to the dictionary.
			if (name == "ByLayer" || name == "ByBlock")
				return true;

			else
			{
				using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = PrivaNex.AutoCAD.Active.Database.TransactionManager.StartTransaction())
				using (Autodesk.AutoCAD.DatabaseServices.DBDictionary psdic = tr.GetObject(PrivaNex.AutoCAD.Active.Database.PlotStyleNameDictionaryId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBDictionary)
				{
					if (psdic.Contains(name))
						returnBool = true;

					tr.Commit();
				}


				return returnBool;
			}
		}

		/// <summary>
		/// Returns ObjectId.Null when the table has no live record of that name. If the indexer
		/// returns an erased record, the live records are searched case-insensitively for one with
		/// the same name.
		/// </summary>
		private static ObjectId GetTableRecordId(ObjectId TableId, string Name)
		{
			ObjectId id = ObjectId.Null;
			SymbolTableRecord str;

			// Starts its own transaction on the table's database, which nests inside any
			// transaction the caller holds, as happens in BlockExists.
			using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = TableId.Database.TransactionManager.StartTransaction())
			{
				Autodesk.AutoCAD.DatabaseServices.SymbolTable st = (Autodesk.AutoCAD.DatabaseServices.SymbolTable)tr.GetObject(TableId, OpenMode.ForRead);

				// Returning from inside the using block disposes the uncommitted transaction,
				// which aborts it. Only reads were done, so nothing is lost.
				if (st.Has(Name))
				{
					id = st[Name];

					if (!id.IsErased)
						return id;
					else
					{
						foreach (ObjectId id2 in st)
						{
							if (id2.IsErased == false)
							{
								str = (SymbolTableRecord)tr.GetObject(id2, OpenMode.ForRead);

								// The comparison ignores case, so "Door" matches "DOOR".
								if (string.Compare(str.Name, Name, true) == 0)
									return id2;
							}
						}
					}
				}
			}

			return ObjectId.Null;
		}

		/// <summary>
		/// The style is opened for write under a document lock, in the caller's transaction, so the
		/// returned object stays open until that transaction ends.
		/// </summary>
		internal static LabelStyle GetLabelStyle(ObjectId labelStyleId)
		{
			LabelStyle labelStyle;

			using (PrivaNex.AutoCAD.Active.Document.LockDocument())
			{
				// Throws if no transaction is open. The as-cast gives null when the id is not a
				// LabelStyle.
				labelStyle = PrivaNex.AutoCAD.Active.Database.TransactionManager.GetObject(labelStyleId, OpenMode.ForWrite) as LabelStyle;
			}

			return labelStyle;
		}

		/// <summary>
		/// Follows the same pattern as GetLabelStyle. The style is opened for write in the caller's
		/// open transaction, under a lock held only for the call, and the result is null when the
		/// id is not a MarkerStyle.
		/// </summary>
		internal static MarkerStyle GetMarkerStyle(ObjectId markerStyleId)
		{
			MarkerStyle markerStyle;

			using (PrivaNex.AutoCAD.Active.Document.LockDocument())
			{
				markerStyle = PrivaNex.AutoCAD.Active.Database.TransactionManager.GetObject(markerStyleId, OpenMode.ForWrite) as MarkerStyle;
			}

			return markerStyle;
		}
	}
}
