/*
 * Serves localized message text as static string properties, one per key in the MSG series, and
 * looks each text up by name only when it is read. Every property here is an expression-bodied
 * getter. It passes its own name, as a string literal, to ResourceManager.GetString together with
 * resourceCulture, so the class itself holds no message text. A caller reads a property such as
 * DataNetStrings.MSG1700 and gets whatever that lookup yields at that moment. Nothing is kept
 * between reads. No call order is needed beyond ResourceManager and resourceCulture being ready
 * when a property is first read.
 */
namespace IxtaVex.Strings
{
	internal partial class DataNetStrings
	{
		/// <summary>
		/// No backing field stands behind the getter, so each read runs a new lookup. If
		/// resourceCulture is reassigned between two reads of MSG1630, the second read can return
		/// text for the other culture.
		/// </summary>
		internal static string MSG1630 => ResourceManager.GetString("MSG1630", resourceCulture);

		/// <summary>
		/// The key is a plain literal rather than nameof(MSG1631). Renaming the property therefore
		/// leaves the key unchanged. To keep name and key equal, as every property in this class
		/// does, edit both together.
		/// </summary>
		internal static string MSG1631 => ResourceManager.GetString("MSG1631", resourceCulture);

		/// <summary>
		/// The lookup result is returned exactly as GetString produces it, with no null check,
		/// trimming, formatting or fallback text. Whatever comes back for "MSG1632", including the
		/// outcome for a key with no entry, reaches the caller unchanged.
		/// </summary>
		internal static string MSG1632 => ResourceManager.GetString("MSG1632", resourceCulture);

		internal static string MSG1633 => ResourceManager.GetString("MSG1633", resourceCulture);

		/// <summary>
		/// The =&gt; form defines a get-only property, so callers cannot assign text to MSG1634. To
		/// change what it returns, change the resource entry for that key, not this line.
		/// </summary>
		internal static string MSG1634 => ResourceManager.GetString("MSG1634", resourceCulture);

		internal static string MSG1635 => ResourceManager.GetString("MSG1635", resourceCulture);

		internal static string MSG1636 => ResourceManager.GetString("MSG1636", resourceCulture);

		internal static string MSG1637 => ResourceManager.GetString("MSG1637", resourceCulture);

		internal static string MSG1638 => ResourceManager.GetString("MSG1638", resourceCulture);

		internal static string MSG1639 => ResourceManager.GetString("MSG1639", resourceCulture);

		/// <summary>
		/// MSG164 sits between MSG1639 and MSG1640 because members are ordered by comparing names
		/// as text, character by character. "MSG164" and "MSG1639" first differ at the sixth
		/// character, where '4' follows '3'. "MSG164" comes before "MSG1640" because it is a
		/// shorter prefix of it. Numeric order would put it far earlier.
		/// </summary>
		internal static string MSG164 => ResourceManager.GetString("MSG164", resourceCulture);

		/// <summary>
		/// resourceCulture is used from a static getter, so it is one static value shared by all
		/// callers. Reassigning it changes what MSG1640 and every other property here returns for
		/// everyone afterwards, not just for the code that made the change.
		/// </summary>
		internal static string MSG1640 => ResourceManager.GetString("MSG1640", resourceCulture);

		internal static string MSG1641 => ResourceManager.GetString("MSG1641", resourceCulture);

		internal static string MSG1642 => ResourceManager.GetString("MSG1642", resourceCulture);

		internal static string MSG1643 => ResourceManager.GetString("MSG1643", resourceCulture);

		internal static string MSG1644 => ResourceManager.GetString("MSG1644", resourceCulture);

		internal static string MSG1645 => ResourceManager.GetString("MSG1645", resourceCulture);

		internal static string MSG1646 => ResourceManager.GetString("MSG1646", resourceCulture);

		internal static string MSG1647 => ResourceManager.GetString("MSG1647", resourceCulture);

		internal static string MSG1648 => ResourceManager.GetString("MSG1648", resourceCulture);

		internal static string MSG1649 => ResourceManager.GetString("MSG1649", resourceCulture);

		/// <summary>
		/// MSG165 follows MSG1649 by the same text comparison: at the sixth character '5' ranks
		/// above '4'. Keys MSG1650 through MSG1659 come right after it, because "MSG165" is their
		/// prefix.
		/// </summary>
		internal static string MSG165 => ResourceManager.GetString("MSG165", resourceCulture);

		internal static string MSG1650 => ResourceManager.GetString("MSG1650", resourceCulture);

		internal static string MSG1651 => ResourceManager.GetString("MSG1651", resourceCulture);

		internal static string MSG1652 => ResourceManager.GetString("MSG1652", resourceCulture);

		internal static string MSG1653 => ResourceManager.GetString("MSG1653", resourceCulture);

		internal static string MSG1654 => ResourceManager.GetString("MSG1654", resourceCulture);

		internal static string MSG1655 => ResourceManager.GetString("MSG1655", resourceCulture);

		internal static string MSG1656 => ResourceManager.GetString("MSG1656", resourceCulture);

		internal static string MSG1657 => ResourceManager.GetString("MSG1657", resourceCulture);

		internal static string MSG1658 => ResourceManager.GetString("MSG1658", resourceCulture);

		internal static string MSG1659 => ResourceManager.GetString("MSG1659", resourceCulture);

		/// <summary>
		/// Every read of MSG166 makes a new GetString call. A loop that reads it 1000 times makes
		/// 1000 lookups. Reading it once into a local variable avoids that, as long as
		/// resourceCulture does not change while the local is in use.
		/// </summary>
		internal static string MSG166 => ResourceManager.GetString("MSG166", resourceCulture);

		internal static string MSG1660 => ResourceManager.GetString("MSG1660", resourceCulture);

		internal static string MSG1661 => ResourceManager.GetString("MSG1661", resourceCulture);

		internal static string MSG1662 => ResourceManager.GetString("MSG1662", resourceCulture);

		internal static string MSG1663 => ResourceManager.GetString("MSG1663", resourceCulture);

		internal static string MSG1664 => ResourceManager.GetString("MSG1664", resourceCulture);

		internal static string MSG1665 => ResourceManager.GetString("MSG1665", resourceCulture);

		internal static string MSG1666 => ResourceManager.GetString("MSG1666", resourceCulture);

		internal static string MSG1667 => ResourceManager.GetString("MSG1667", resourceCulture);

		internal static string MSG1668 => ResourceManager.GetString("MSG1668", resourceCulture);

		internal static string MSG1669 => ResourceManager.GetString("MSG1669", resourceCulture);

		/// <summary>
		/// To add a message, copy this pattern and use the same text in the identifier and the
		/// literal. Put the line where its name falls in text order, and make sure the resource
		/// data holds an entry under that key. Otherwise the new property compiles but its lookup
		/// finds nothing.
		/// </summary>
		internal static string MSG167 => ResourceManager.GetString("MSG167", resourceCulture);

		internal static string MSG1670 => ResourceManager.GetString("MSG1670", resourceCulture);

		internal static string MSG1671 => ResourceManager.GetString("MSG1671", resourceCulture);

		internal static string MSG1672 => ResourceManager.GetString("MSG1672", resourceCulture);

		internal static string MSG1673 => ResourceManager.GetString("MSG1673", resourceCulture);

		internal static string MSG1674 => ResourceManager.GetString("MSG1674", resourceCulture);

		internal static string MSG1675 => ResourceManager.GetString("MSG1675", resourceCulture);

		internal static string MSG1676 => ResourceManager.GetString("MSG1676", resourceCulture);

		internal static string MSG1677 => ResourceManager.GetString("MSG1677", resourceCulture);

		internal static string MSG1678 => ResourceManager.GetString("MSG1678", resourceCulture);

		internal static string MSG1679 => ResourceManager.GetString("MSG1679", resourceCulture);

		/// <summary>
		/// If MSG168 is removed, every use of it in this assembly becomes a compile error, which
		/// lists all its callers. The matching resource entry is left alone, because this class
		/// only reads entries by key.
		/// </summary>
		internal static string MSG168 => ResourceManager.GetString("MSG168", resourceCulture);

		internal static string MSG1680 => ResourceManager.GetString("MSG1680", resourceCulture);

		internal static string MSG1681 => ResourceManager.GetString("MSG1681", resourceCulture);

		internal static string MSG1682 => ResourceManager.GetString("MSG1682", resourceCulture);

		internal static string MSG1683 => ResourceManager.GetString("MSG1683", resourceCulture);

		internal static string MSG1684 => ResourceManager.GetString("MSG1684", resourceCulture);

		internal static string MSG1685 => ResourceManager.GetString("MSG1685", resourceCulture);

		internal static string MSG1686 => ResourceManager.GetString("MSG1686", resourceCulture);

		internal static string MSG1687 => ResourceManager.GetString("MSG1687", resourceCulture);

		internal static string MSG1688 => ResourceManager.GetString("MSG1688", resourceCulture);

		internal static string MSG1689 => ResourceManager.GetString("MSG1689", resourceCulture);

		/// <summary>
		/// The wording of MSG169 lives in the resource data, not here. Changing the message, or
		/// translating it for another culture, needs no edit to this file as long as the key stays
		/// "MSG169".
		/// </summary>
		internal static string MSG169 => ResourceManager.GetString("MSG169", resourceCulture);

		internal static string MSG1690 => ResourceManager.GetString("MSG1690", resourceCulture);

		internal static string MSG1691 => ResourceManager.GetString("MSG1691", resourceCulture);

		internal static string MSG1692 => ResourceManager.GetString("MSG1692", resourceCulture);

		internal static string MSG1693 => ResourceManager.GetString("MSG1693", resourceCulture);

		internal static string MSG1694 => ResourceManager.GetString("MSG1694", resourceCulture);

		internal static string MSG1695 => ResourceManager.GetString("MSG1695", resourceCulture);

		internal static string MSG1696 => ResourceManager.GetString("MSG1696", resourceCulture);

		internal static string MSG1697 => ResourceManager.GetString("MSG1697", resourceCulture);

		internal static string MSG1698 => ResourceManager.GetString("MSG1698", resourceCulture);

		internal static string MSG1699 => ResourceManager.GetString("MSG1699", resourceCulture);

		/// <summary>
		/// MSG170 comes after MSG1699 because the two first differ at the fifth character, where
		/// '7' ranks above '6'. The very next property, MSG1700, then follows it as the longer
		/// string with "MSG170" as its prefix.
		/// </summary>
		internal static string MSG170 => ResourceManager.GetString("MSG170", resourceCulture);

		internal static string MSG1700 => ResourceManager.GetString("MSG1700", resourceCulture);

		internal static string MSG1701 => ResourceManager.GetString("MSG1701", resourceCulture);

		internal static string MSG1702 => ResourceManager.GetString("MSG1702", resourceCulture);

		internal static string MSG1703 => ResourceManager.GetString("MSG1703", resourceCulture);

		internal static string MSG1704 => ResourceManager.GetString("MSG1704", resourceCulture);

		internal static string MSG1705 => ResourceManager.GetString("MSG1705", resourceCulture);

		internal static string MSG1706 => ResourceManager.GetString("MSG1706", resourceCulture);

		internal static string MSG1707 => ResourceManager.GetString("MSG1707", resourceCulture);

		internal static string MSG1708 => ResourceManager.GetString("MSG1708", resourceCulture);

		internal static string MSG1709 => ResourceManager.GetString("MSG1709", resourceCulture);

		/// <summary>
		/// The key is checked only when GetString runs. A wrong character in the literal for MSG171
		/// still compiles and shows up only as a missing or wrong text the first time the property
		/// is read.
		/// </summary>
		internal static string MSG171 => ResourceManager.GetString("MSG171", resourceCulture);

		internal static string MSG1710 => ResourceManager.GetString("MSG1710", resourceCulture);

		internal static string MSG1711 => ResourceManager.GetString("MSG1711", resourceCulture);

		internal static string MSG1712 => ResourceManager.GetString("MSG1712", resourceCulture);

		internal static string MSG1713 => ResourceManager.GetString("MSG1713", resourceCulture);

		internal static string MSG1714 => ResourceManager.GetString("MSG1714", resourceCulture);

		internal static string MSG1715 => ResourceManager.GetString("MSG1715", resourceCulture);

		internal static string MSG1716 => ResourceManager.GetString("MSG1716", resourceCulture);

		internal static string MSG1717 => ResourceManager.GetString("MSG1717", resourceCulture);

		internal static string MSG1718 => ResourceManager.GetString("MSG1718", resourceCulture);

		internal static string MSG1719 => ResourceManager.GetString("MSG1719", resourceCulture);

		internal static string MSG172 => ResourceManager.GetString("MSG172", resourceCulture);

		/// <summary>
		/// There is no try or catch in the getter. Any exception raised inside
		/// ResourceManager.GetString while reading MSG1720 reaches the code that read the property.
		/// </summary>
		internal static string MSG1720 => ResourceManager.GetString("MSG1720", resourceCulture);

		internal static string MSG1721 => ResourceManager.GetString("MSG1721", resourceCulture);

		internal static string MSG1722 => ResourceManager.GetString("MSG1722", resourceCulture);

		internal static string MSG1723 => ResourceManager.GetString("MSG1723", resourceCulture);

		internal static string MSG1724 => ResourceManager.GetString("MSG1724", resourceCulture);

		internal static string MSG1725 => ResourceManager.GetString("MSG1725", resourceCulture);

		internal static string MSG1726 => ResourceManager.GetString("MSG1726", resourceCulture);

		internal static string MSG1727 => ResourceManager.GetString("MSG1727", resourceCulture);

		internal static string MSG1728 => ResourceManager.GetString("MSG1728", resourceCulture);

		internal static string MSG1729 => ResourceManager.GetString("MSG1729", resourceCulture);

		internal static string MSG173 => ResourceManager.GetString("MSG173", resourceCulture);

		internal static string MSG1730 => ResourceManager.GetString("MSG1730", resourceCulture);

		internal static string MSG1731 => ResourceManager.GetString("MSG1731", resourceCulture);

		internal static string MSG1732 => ResourceManager.GetString("MSG1732", resourceCulture);

		internal static string MSG1733 => ResourceManager.GetString("MSG1733", resourceCulture);

		internal static string MSG1734 => ResourceManager.GetString("MSG1734", resourceCulture);

		internal static string MSG1735 => ResourceManager.GetString("MSG1735", resourceCulture);

		internal static string MSG1736 => ResourceManager.GetString("MSG1736", resourceCulture);

		internal static string MSG1737 => ResourceManager.GetString("MSG1737", resourceCulture);

		internal static string MSG1738 => ResourceManager.GetString("MSG1738", resourceCulture);

		internal static string MSG1739 => ResourceManager.GetString("MSG1739", resourceCulture);

		/// <summary>
		/// The getter takes no arguments and does nothing to the text. If MSG174 contains values to
		/// fill in, the caller must fill them after this returns.
		/// </summary>
		internal static string MSG174 => ResourceManager.GetString("MSG174", resourceCulture);

		internal static string MSG1740 => ResourceManager.GetString("MSG1740", resourceCulture);

		internal static string MSG1741 => ResourceManager.GetString("MSG1741", resourceCulture);

		internal static string MSG1742 => ResourceManager.GetString("MSG1742", resourceCulture);

		internal static string MSG1743 => ResourceManager.GetString("MSG1743", resourceCulture);

		internal static string MSG1744 => ResourceManager.GetString("MSG1744", resourceCulture);

		internal static string MSG1745 => ResourceManager.GetString("MSG1745", resourceCulture);

		internal static string MSG1746 => ResourceManager.GetString("MSG1746", resourceCulture);

		internal static string MSG1747 => ResourceManager.GetString("MSG1747", resourceCulture);

		internal static string MSG1748 => ResourceManager.GetString("MSG1748", resourceCulture);

		internal static string MSG1749 => ResourceManager.GetString("MSG1749", resourceCulture);

		/// <summary>
		/// Reading MSG175 needs no instance of DataNetStrings. It is called as
		/// DataNetStrings.MSG175 from anywhere in the assembly, including from other static members
		/// and from static initializers.
		/// </summary>
		internal static string MSG175 => ResourceManager.GetString("MSG175", resourceCulture);

		internal static string MSG1750 => ResourceManager.GetString("MSG1750", resourceCulture);

		internal static string MSG1751 => ResourceManager.GetString("MSG1751", resourceCulture);

		internal static string MSG1752 => ResourceManager.GetString("MSG1752", resourceCulture);

		internal static string MSG1753 => ResourceManager.GetString("MSG1753", resourceCulture);

		internal static string MSG1754 => ResourceManager.GetString("MSG1754", resourceCulture);

		internal static string MSG1755 => ResourceManager.GetString("MSG1755", resourceCulture);

		internal static string MSG1756 => ResourceManager.GetString("MSG1756", resourceCulture);

		internal static string MSG1757 => ResourceManager.GetString("MSG1757", resourceCulture);

		internal static string MSG1758 => ResourceManager.GetString("MSG1758", resourceCulture);

		internal static string MSG1759 => ResourceManager.GetString("MSG1759", resourceCulture);

		internal static string MSG176 => ResourceManager.GetString("MSG176", resourceCulture);

		internal static string MSG1760 => ResourceManager.GetString("MSG1760", resourceCulture);

		internal static string MSG1761 => ResourceManager.GetString("MSG1761", resourceCulture);

		internal static string MSG1762 => ResourceManager.GetString("MSG1762", resourceCulture);

		internal static string MSG1763 => ResourceManager.GetString("MSG1763", resourceCulture);

		internal static string MSG1764 => ResourceManager.GetString("MSG1764", resourceCulture);

		internal static string MSG1765 => ResourceManager.GetString("MSG1765", resourceCulture);

		internal static string MSG1766 => ResourceManager.GetString("MSG1766", resourceCulture);

		internal static string MSG1767 => ResourceManager.GetString("MSG1767", resourceCulture);

		internal static string MSG1768 => ResourceManager.GetString("MSG1768", resourceCulture);

		internal static string MSG1769 => ResourceManager.GetString("MSG1769", resourceCulture);

		/// <summary>
		/// The number in MSG177 gives no hint of the message's meaning. To find out what the text
		/// is used for, search for callers of the property or open the resource entry under
		/// "MSG177".
		/// </summary>
		internal static string MSG177 => ResourceManager.GetString("MSG177", resourceCulture);

		internal static string MSG1770 => ResourceManager.GetString("MSG1770", resourceCulture);

		internal static string MSG1771 => ResourceManager.GetString("MSG1771", resourceCulture);

		internal static string MSG1772 => ResourceManager.GetString("MSG1772", resourceCulture);

		internal static string MSG1773 => ResourceManager.GetString("MSG1773", resourceCulture);

		internal static string MSG1774 => ResourceManager.GetString("MSG1774", resourceCulture);

		internal static string MSG1775 => ResourceManager.GetString("MSG1775", resourceCulture);

		internal static string MSG1776 => ResourceManager.GetString("MSG1776", resourceCulture);

		internal static string MSG1777 => ResourceManager.GetString("MSG1777", resourceCulture);

		internal static string MSG1778 => ResourceManager.GetString("MSG1778", resourceCulture);

		internal static string MSG1779 => ResourceManager.GetString("MSG1779", resourceCulture);

		internal static string MSG178 => ResourceManager.GetString("MSG178", resourceCulture);

		internal static string MSG1780 => ResourceManager.GetString("MSG1780", resourceCulture);

		internal static string MSG1781 => ResourceManager.GetString("MSG1781", resourceCulture);

		internal static string MSG1782 => ResourceManager.GetString("MSG1782", resourceCulture);

		internal static string MSG1783 => ResourceManager.GetString("MSG1783", resourceCulture);

		internal static string MSG1784 => ResourceManager.GetString("MSG1784", resourceCulture);

		internal static string MSG1785 => ResourceManager.GetString("MSG1785", resourceCulture);

		internal static string MSG1786 => ResourceManager.GetString("MSG1786", resourceCulture);

		internal static string MSG1787 => ResourceManager.GetString("MSG1787", resourceCulture);

		internal static string MSG1788 => ResourceManager.GetString("MSG1788", resourceCulture);

		internal static string MSG1789 => ResourceManager.GetString("MSG1789", resourceCulture);

		internal static string MSG179 => ResourceManager.GetString("MSG179", resourceCulture);

		internal static string MSG1790 => ResourceManager.GetString("MSG1790", resourceCulture);

		internal static string MSG1791 => ResourceManager.GetString("MSG1791", resourceCulture);

		internal static string MSG1792 => ResourceManager.GetString("MSG1792", resourceCulture);

		internal static string MSG1793 => ResourceManager.GetString("MSG1793", resourceCulture);

		internal static string MSG1794 => ResourceManager.GetString("MSG1794", resourceCulture);

		internal static string MSG1795 => ResourceManager.GetString("MSG1795", resourceCulture);

		internal static string MSG1796 => ResourceManager.GetString("MSG1796", resourceCulture);

		internal static string MSG1797 => ResourceManager.GetString("MSG1797", resourceCulture);

		internal static string MSG1798 => ResourceManager.GetString("MSG1798", resourceCulture);

		internal static string MSG1799 => ResourceManager.GetString("MSG1799", resourceCulture);

		/// <summary>
		/// MSG1800 follows MSG1799 because they first differ at the fifth character, where '8'
		/// ranks above '7'. The remaining digits play no part in the ordering.
		/// </summary>
		internal static string MSG1800 => ResourceManager.GetString("MSG1800", resourceCulture);

		internal static string MSG1801 => ResourceManager.GetString("MSG1801", resourceCulture);

		internal static string MSG1802 => ResourceManager.GetString("MSG1802", resourceCulture);

		internal static string MSG1803 => ResourceManager.GetString("MSG1803", resourceCulture);

		internal static string MSG1804 => ResourceManager.GetString("MSG1804", resourceCulture);

		internal static string MSG1805 => ResourceManager.GetString("MSG1805", resourceCulture);

		internal static string MSG1806 => ResourceManager.GetString("MSG1806", resourceCulture);

		internal static string MSG1807 => ResourceManager.GetString("MSG1807", resourceCulture);

		internal static string MSG1808 => ResourceManager.GetString("MSG1808", resourceCulture);

		internal static string MSG1809 => ResourceManager.GetString("MSG1809", resourceCulture);

		/// <summary>
		/// MSG181 follows MSG1809: the two first differ at the sixth character, where '1' ranks
		/// above '0'. MSG1810 to MSG1819 follow it, since "MSG181" is their shared prefix.
		/// </summary>
		internal static string MSG181 => ResourceManager.GetString("MSG181", resourceCulture);

		internal static string MSG1810 => ResourceManager.GetString("MSG1810", resourceCulture);

		internal static string MSG1811 => ResourceManager.GetString("MSG1811", resourceCulture);

		internal static string MSG1812 => ResourceManager.GetString("MSG1812", resourceCulture);

		internal static string MSG1813 => ResourceManager.GetString("MSG1813", resourceCulture);

		internal static string MSG1814 => ResourceManager.GetString("MSG1814", resourceCulture);

		internal static string MSG1815 => ResourceManager.GetString("MSG1815", resourceCulture);

		internal static string MSG1816 => ResourceManager.GetString("MSG1816", resourceCulture);

		internal static string MSG1817 => ResourceManager.GetString("MSG1817", resourceCulture);

		internal static string MSG1818 => ResourceManager.GetString("MSG1818", resourceCulture);

		internal static string MSG1819 => ResourceManager.GetString("MSG1819", resourceCulture);

		internal static string MSG182 => ResourceManager.GetString("MSG182", resourceCulture);

		internal static string MSG1820 => ResourceManager.GetString("MSG1820", resourceCulture);

		internal static string MSG1821 => ResourceManager.GetString("MSG1821", resourceCulture);

		internal static string MSG1822 => ResourceManager.GetString("MSG1822", resourceCulture);

		internal static string MSG1823 => ResourceManager.GetString("MSG1823", resourceCulture);

		internal static string MSG1824 => ResourceManager.GetString("MSG1824", resourceCulture);

		internal static string MSG1825 => ResourceManager.GetString("MSG1825", resourceCulture);

		internal static string MSG1826 => ResourceManager.GetString("MSG1826", resourceCulture);

		internal static string MSG1827 => ResourceManager.GetString("MSG1827", resourceCulture);

		internal static string MSG1828 => ResourceManager.GetString("MSG1828", resourceCulture);

		internal static string MSG1829 => ResourceManager.GetString("MSG1829", resourceCulture);

		/// <summary>
		/// Like every property here, MSG183 hands the same resourceCulture value to the lookup.
		/// Per-call culture choices are not possible through this getter. Code that needs text in a
		/// different culture for one read must call ResourceManager.GetString with its own culture.
		/// </summary>
		internal static string MSG183 => ResourceManager.GetString("MSG183", resourceCulture);

		internal static string MSG1830 => ResourceManager.GetString("MSG1830", resourceCulture);

		internal static string MSG1831 => ResourceManager.GetString("MSG1831", resourceCulture);

		internal static string MSG1832 => ResourceManager.GetString("MSG1832", resourceCulture);

		internal static string MSG1833 => ResourceManager.GetString("MSG1833", resourceCulture);

		internal static string MSG1834 => ResourceManager.GetString("MSG1834", resourceCulture);

		internal static string MSG1835 => ResourceManager.GetString("MSG1835", resourceCulture);

		internal static string MSG1836 => ResourceManager.GetString("MSG1836", resourceCulture);

		internal static string MSG1837 => ResourceManager.GetString("MSG1837", resourceCulture);

		internal static string MSG1838 => ResourceManager.GetString("MSG1838", resourceCulture);

		internal static string MSG1839 => ResourceManager.GetString("MSG1839", resourceCulture);

		internal static string MSG184 => ResourceManager.GetString("MSG184", resourceCulture);

		internal static string MSG1840 => ResourceManager.GetString("MSG1840", resourceCulture);

		internal static string MSG1841 => ResourceManager.GetString("MSG1841", resourceCulture);

		internal static string MSG1842 => ResourceManager.GetString("MSG1842", resourceCulture);

		internal static string MSG1843 => ResourceManager.GetString("MSG1843", resourceCulture);

		internal static string MSG1844 => ResourceManager.GetString("MSG1844", resourceCulture);

		internal static string MSG1845 => ResourceManager.GetString("MSG1845", resourceCulture);

		internal static string MSG1846 => ResourceManager.GetString("MSG1846", resourceCulture);

		internal static string MSG1847 => ResourceManager.GetString("MSG1847", resourceCulture);

		internal static string MSG1848 => ResourceManager.GetString("MSG1848", resourceCulture);

		internal static string MSG1849 => ResourceManager.GetString("MSG1849", resourceCulture);

		/// <summary>
		/// Two reads of MSG185 under an unchanged resourceCulture go through the same lookup with
		/// the same arguments. Any difference between them can only come from ResourceManager
		/// itself.
		/// </summary>
		internal static string MSG185 => ResourceManager.GetString("MSG185", resourceCulture);

		internal static string MSG1850 => ResourceManager.GetString("MSG1850", resourceCulture);

		internal static string MSG1851 => ResourceManager.GetString("MSG1851", resourceCulture);

		internal static string MSG1852 => ResourceManager.GetString("MSG1852", resourceCulture);

		internal static string MSG1853 => ResourceManager.GetString("MSG1853", resourceCulture);

		internal static string MSG1854 => ResourceManager.GetString("MSG1854", resourceCulture);

		internal static string MSG1855 => ResourceManager.GetString("MSG1855", resourceCulture);

		internal static string MSG1856 => ResourceManager.GetString("MSG1856", resourceCulture);

		internal static string MSG1857 => ResourceManager.GetString("MSG1857", resourceCulture);

		internal static string MSG1858 => ResourceManager.GetString("MSG1858", resourceCulture);

		internal static string MSG1859 => ResourceManager.GetString("MSG1859", resourceCulture);

		/// <summary>
		/// The ordering rule for MSG186 matches MSG164 and MSG165. At the sixth character '6' ranks
		/// above '5', so it comes after MSG1859, and MSG1860 to MSG1869 follow it.
		/// </summary>
		internal static string MSG186 => ResourceManager.GetString("MSG186", resourceCulture);

		internal static string MSG1860 => ResourceManager.GetString("MSG1860", resourceCulture);

		internal static string MSG1861 => ResourceManager.GetString("MSG1861", resourceCulture);

		internal static string MSG1862 => ResourceManager.GetString("MSG1862", resourceCulture);

		internal static string MSG1863 => ResourceManager.GetString("MSG1863", resourceCulture);

		internal static string MSG1864 => ResourceManager.GetString("MSG1864", resourceCulture);

		internal static string MSG1865 => ResourceManager.GetString("MSG1865", resourceCulture);

		internal static string MSG1866 => ResourceManager.GetString("MSG1866", resourceCulture);

		internal static string MSG1867 => ResourceManager.GetString("MSG1867", resourceCulture);

		internal static string MSG1868 => ResourceManager.GetString("MSG1868", resourceCulture);

		internal static string MSG1869 => ResourceManager.GetString("MSG1869", resourceCulture);

		internal static string MSG187 => ResourceManager.GetString("MSG187", resourceCulture);

		/// <summary>
		/// MSG1870 is the greatest name here in text order. A new MSG1871 belongs after it. MSG188
		/// would also go after it, because at the sixth character '8' ranks above '7'.
		/// </summary>
		internal static string MSG1870 => ResourceManager.GetString("MSG1870", resourceCulture);
	}
}
