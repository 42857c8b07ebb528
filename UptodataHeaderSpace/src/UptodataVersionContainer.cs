/*
 * Holds a list of software descriptions and presents them as an OEM, Product and Module tree of
 * checkable nodes. Reading EditionTree builds a new tree from Editions each time. Assigning a tree
 * copies each module node's Checked state back onto the matching description. Code lookups return
 * the first match or null. Editions is the only value written for serialization and the only one
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using SandboxHeaderSpace;

namespace UptodataHeaderSpace
{
	[Serializable()]
	public class UptodataVersionContainer:System.Runtime.Serialization.ISerializable ,IEnumerable
	{
		public List<SoftwareDescription> Editions;
		public TreeNodeCollection EditionTree
		{
			get{return ConstructEditionTree(Editions);}
			
			set
			{
				ExtractCheckedEditions(value);
			}
		}
		public UptodataVersionContainer()
		{
			Editions = new List<SoftwareDescription>();
		}
		public void Add(SoftwareDescription DescriptionToAdd)
		{
			// Skips the add when an existing entry compares equal with ==, so the same entry is
			// not listed twice.
			foreach(SoftwareDescription Description in Editions)if(Description == DescriptionToAdd) return;
			Editions.Add(DescriptionToAdd);
		}
		public void Remove(string Code)
		{
			Editions.Remove(Find(Code));
		}
		public SoftwareDescription Find(string Code)
		{
			return Editions.Find(Description => Description.Code == Code);
		}
		public SoftwareDescription this[SoftwareDescription id]
{
	get {
		// Matches on Code only, so any description with the same Code counts as present, and the
		// first one found is returned, or null if none match.
		var Descriptions = Editions.Cast<SoftwareDescription>().Where(description=>description.Code == id.Code);
		return Descriptions.Count()>0?Descriptions.ToArray()[0]:null;
}
}

		public void Clear()
		{
			Editions.Clear();
		}
		public bool Contains(string Code)
		{
			return Find(Code)!=null;
		}
		public bool Contains(SoftwareDescription description)
		{
			return this[description]!=null;
		}
		private void ExtractCheckedEditions(TreeNodeCollection Nodes)
		{
			SoftwareDescription TempDescription;
			foreach(TreeNode Node in Nodes)
			{
				// Nodes are matched by Name against Module.UI, the key that ConstructTreeNode
				// gives module nodes; nodes with no match are passed over, but their children are
				// still searched.
				TempDescription = Editions.Find(Description => Description.Module.UI == Node.Name);
				if(TempDescription != null)
					TempDescription.Checked = Node.Checked;
				if(Node.GetNodeCount(false)>0) ExtractCheckedEditions(Node.Nodes);
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			foreach(SoftwareDescription description in Editions)
			yield return description;
		}
		public static TreeNodeCollection ConstructEditionTree(List<SoftwareDescription> Editions)
		{
			List<TreeNode> TempTree = new List<TreeNode>();
			//Fist level is OEM
			TreeNode OEMNode;
			TreeNode[] Nodes;
			foreach(SoftwareDescription Description in Editions)
			{
				if((OEMNode = TempTree.Find(TempTree=>TempTree.Name == Description.OEM.UI))!=null)
				{
					// Looks up an existing product node by its key, without searching deeper
					// levels, so modules of the same product share one parent.
					Nodes = OEMNode.Nodes.Find(Description.Product.UI, false);
					if(Nodes != null && Nodes.Length > 0)
						Nodes[0].Nodes.Add(ConstructTreeNode(Description.Module.UI,Description.Module.FullName,Description.Checked));
					else
					{
						// Adds the product node with Product.UI as its key, which the next line
						// uses to fetch it again.
						OEMNode.Nodes.Add(Description.Product.UI, Description.Product.FullName);
						OEMNode.Nodes[Description.Product.UI].Nodes.Add(ConstructTreeNode(Description.Module.UI,Description.Module.FullName,Description.Checked));
					}
				}
				else
				{
					OEMNode = ConstructTreeNode(Description.OEM.UI, Description.OEM.FullName, false);
					OEMNode.Nodes.Add(Description.Product.UI, Description.Product.FullName);
					OEMNode.Nodes[Description.Product.UI].Nodes.Add(ConstructTreeNode(Description.Module.UI,Description.Module.FullName,Description.Checked));
					TempTree.Add(OEMNode);
				}
				//Second level is it's Product
			}
			// A TreeNodeCollection cannot be built on its own, so the OEM nodes are placed under a
			// throwaway node and its Nodes collection is returned.
			TreeNode TempNode = new TreeNode();
			TempNode.Nodes.AddRange(TempTree.ToArray());
			return TempNode.Nodes;
			
		}
		private static TreeNode ConstructTreeNode(string UI, string FullName, bool Checked)
		{
			return new TreeNode(FullName){Name=UI, Checked=Checked};
		}
		//Special constructors
		public UptodataVersionContainer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{

			// The key "Editions" must match the one written in GetObjectData.
			Editions = (List<SoftwareDescription>)info.GetValue("Editions", typeof(List<SoftwareDescription>));
		}
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			info.AddValue("Editions", Editions,typeof(List<SoftwareDescription>));
		}
	}
}
