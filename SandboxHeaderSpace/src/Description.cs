/*
 * Describes software as serializable value objects. ItemDescription holds a name, full name and
 * code for one part, and SoftwareDescription joins three such parts (OEM, product, module) into
 * composite code, name and full-name strings. Both types write and read their fields by key
 * through ISerializable, with SoftwareDescription nesting its parts. Merge folds several lists
 * into one, keyed by composite Code.
 */
namespace SandboxHeaderSpace {
	using System;
	using System.Runtime.Serialization;
	using System.Windows.Forms;
	using System.Collections.Generic;

	[Serializable]
	public class ItemDescription : ISerializable {
		/// <summary>
		/// Joins Code and FullName with no separator, so Code "01" and FullName "Base" give
		/// "01Base"; a null part adds nothing.
		/// </summary>
		public string UI {
			get {
				return (Code + FullName);
			}
		}

		public string CustomName { get; set; }

		public string Code { get; set; }

		public string FullName { get; set; }

		public string Name { get; set; }

		private string _DisplayName = string.Empty;

		/// <summary>
		/// Falls back to Name only while the backing field equals the empty string; assigning null
		/// makes the getter return null rather than Name.
		/// </summary>
		public string DisplayName {
			get {
				if (_DisplayName == string.Empty)
					return Name;
				return _DisplayName;
			}

			set {
				_DisplayName = value;
			}
		}

		public ItemDescription() { }

		public ItemDescription(string Name, string FullName, string Code) {
			this.Name = Name;
			this.FullName = FullName;
			this.Code = Code;
		}

		#region ISerializable Members

		/// <summary>
		/// Only Name, FullName and Code are restored, so CustomName and DisplayName keep their
		/// defaults. If a read throws, the message is shown, later fields stay null, and the object
		/// is still created.
		/// </summary>
		public ItemDescription(SerializationInfo info, StreamingContext ctxt) {
			try {
				Name = (String)info.GetValue("Name", typeof(String));
				FullName = (String)info.GetValue("FullName", typeof(String));
				Code = (String)info.GetValue("Code", typeof(String));
			} catch (Exception exc) {
				MessageBox.Show(exc.Message);
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
			try {
				info.AddValue("Name", this.Name, typeof(String));
				info.AddValue("FullName", this.FullName, typeof(String));
				info.AddValue("Code", this.Code, typeof(String));
			} catch (Exception exc) {
				MessageBox.Show(exc.Message);
			}
		}

		#endregion

		public override bool Equals(object o) {
			return (this == (o as ItemDescription));
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Two nulls are equal and one null is unequal; otherwise Code and FullName decide, and
		/// Name is ignored.
		/// </summary>
		public static bool operator ==(ItemDescription LeftValue, ItemDescription RightValue) {
			if (((object)LeftValue == null && (object)RightValue != null) || ((object)LeftValue != null && (object)RightValue == null))
				return false;

			if ((object)LeftValue == null && (object)RightValue == null)
				return true;

			return ((LeftValue.Code == RightValue.Code) && (LeftValue.FullName == RightValue.FullName));
		}

		public static bool operator !=(ItemDescription LeftValue, ItemDescription RightValue) {
			return (!(LeftValue == RightValue));
		}
	}

	[Serializable]
	public class SoftwareDescription : ISerializable {
		public bool ActivatorModule { get; set; }

		private string ActivatorModuleCode {
			get {
				if (!ActivatorModule)
					return "0";
				return "1";
			}
		}

		public bool Checked { get; set; }

		/// <summary>
		/// Reads all three parts, so none may be null. Part codes "A", "BC", "D" and "AB", "C", "D"
		/// both give "ABCD".
		/// </summary>
		public string Code {
			get {
				return (OEM.Code + Product.Code + Module.Code);
			}
		}

		public string FullName {
			get {
				return (OEM.FullName + " " + Product.FullName + " " + Module.FullName);
			}
		}

		public string Name {
			get {
				return (OEM.Name + " " + Product.Name + " " + Module.Name);
			}
		}

		private ItemDescription InternalOEM = new ItemDescription();

		public ItemDescription OEM {
			get {
				return InternalOEM;
			}

			set {
				InternalOEM = value;
			}
		}

		private ItemDescription InternalProduct = new ItemDescription();

		public ItemDescription Product {
			get {
				return InternalProduct;
			}

			set {
				InternalProduct = value;
			}
		}

		private ItemDescription InternalModule = new ItemDescription();

		public ItemDescription Module {
			get {
				return InternalModule;
			}

			set {
				InternalModule = value;
			}
		}

		public SoftwareDescription() { }

		/// <summary>
		/// Walks the lists in order, skips null lists, and keeps one entry per composite Code. A
		/// later duplicate replaces the kept entry only if it is Checked, and the replacement moves
		/// to the end. Example: [x, code "AB", unchecked] then [y, code "AB", checked] yields [y];
		/// with y unchecked it yields [x]. Entries are added as they are, so the result shares
		/// objects with the inputs.
		/// </summary>
		public static List<SoftwareDescription> Merge(params List<SoftwareDescription>[] Lists) {
			List<SoftwareDescription> Target = new List<SoftwareDescription>();

			foreach (List<SoftwareDescription> Source in Lists) {
				if (Source != null) {
					foreach (SoftwareDescription SDInfo in Source) {
						SoftwareDescription Desc = Target.Find(Description => Description.Code == SDInfo.Code);

						if (Desc == null)
							Target.Add(SDInfo);
						else {
							if (SDInfo.Checked) {
								Target.Remove(Desc);
								Target.Add(SDInfo);
							}
						}
					}
				}
			}

			return Target;
		}

		#region ISerializable Members

		/// <summary>
		/// If a read throws, the message is shown and later fields keep their initial values: new
		/// empty parts or false.
		/// </summary>
		public SoftwareDescription(SerializationInfo info, StreamingContext ctxt) {
			try {
				InternalOEM = (ItemDescription)info.GetValue("OEM", typeof(ItemDescription));
				InternalProduct = (ItemDescription)info.GetValue("Product", typeof(ItemDescription));
				InternalModule = (ItemDescription)info.GetValue("Module", typeof(ItemDescription));
				Checked = (bool)info.GetValue("Checked", typeof(bool));
				ActivatorModule = (bool)info.GetValue("ActivatorModule", typeof(bool));
			} catch (Exception exc) {
				MessageBox.Show(exc.Message);
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
			try {
				info.AddValue("OEM", InternalOEM, typeof(ItemDescription));
				info.AddValue("Product", InternalProduct, typeof(ItemDescription));
				info.AddValue("Module", InternalModule, typeof(ItemDescription));
				info.AddValue("Checked", Checked, typeof(bool));
				info.AddValue("ActivatorModule", ActivatorModule, typeof(bool));
			} catch (Exception exc) {
				MessageBox.Show(exc.Message);
			}
		}

		#endregion

		public override bool Equals(object o) {
			return (this == (o as SoftwareDescription));
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Compares composite Code and FullName; Checked and ActivatorModule play no part.
		/// </summary>
		public static bool operator ==(SoftwareDescription LeftValue, SoftwareDescription RightValue) {
			if (((object)LeftValue == null && (object)RightValue != null) || ((object)LeftValue != null && (object)RightValue == null))
				return false;

			if ((object)LeftValue == null && (object)RightValue == null)
				return true;

			return ((LeftValue.Code == RightValue.Code) && (LeftValue.FullName == RightValue.FullName));
		}

		public static bool operator !=(SoftwareDescription LeftValue, SoftwareDescription RightValue) {
			return (!(LeftValue == RightValue));
		}
	}
}
