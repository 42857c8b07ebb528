namespace IxtaVex.Strings {
    internal partial class DataNetStrings {
        
        internal static string MSG633 {
            get {
                return ResourceManager.GetString("MSG633", resourceCulture);
            }
        }
        
        internal static string MSG634 {
            get {
                return ResourceManager.GetString("MSG634", resourceCulture);
            }
        }
        
        internal static string MSG635 {
            get {
                return ResourceManager.GetString("MSG635", resourceCulture);
            }
        }
        
        internal static string MSG636 {
            get {
                return ResourceManager.GetString("MSG636", resourceCulture);
            }
        }
        
        internal static string MSG637 {
            get {
                return ResourceManager.GetString("MSG637", resourceCulture);
            }
        }
        
        internal static string MSG638 {
            get {
                return ResourceManager.GetString("MSG638", resourceCulture);
            }
        }
        
        internal static string MSG639 {
            get {
                return ResourceManager.GetString("MSG639", resourceCulture);
            }
        }
        
        internal static string MSG640 {
            get {
                return ResourceManager.GetString("MSG640", resourceCulture);
            }
        }
        
        internal static string MSG641 {
            get {
                return ResourceManager.GetString("MSG641", resourceCulture);
            }
        }
        
        internal static string MSG642 {
            get {
                return ResourceManager.GetString("MSG642", resourceCulture);
            }
        }
        
        internal static string MSG643 {
            get {
                return ResourceManager.GetString("MSG643", resourceCulture);
            }
        }
        
        internal static string MSG644 {
            get {
                return ResourceManager.GetString("MSG644", resourceCulture);
            }
        }
        
        internal static string MSG645 {
            get {
                return ResourceManager.GetString("MSG645", resourceCulture);
            }
        }
        
        internal static string MSG646 {
            get {
                return ResourceManager.GetString("MSG646", resourceCulture);
            }
        }
        
        internal static string MSG647 {
            get {
                return ResourceManager.GetString("MSG647", resourceCulture);
            }
        }
        
        internal static string MSG648 {
            get {
                return ResourceManager.GetString("MSG648", resourceCulture);
            }
        }
        
        internal static string MSG649 {
            get {
                return ResourceManager.GetString("MSG649", resourceCulture);
            }
        }
        
        internal static string MSG650 {
            get {
                return ResourceManager.GetString("MSG650", resourceCulture);
            }
        }
        
        internal static string MSG651 {
            get {
                return ResourceManager.GetString("MSG651", resourceCulture);
            }
        }
        
        internal static string MSG652 {
            get {
                return ResourceManager.GetString("MSG652", resourceCulture);
            }
        }
        
        internal static string MSG653 {
            get {
                return ResourceManager.GetString("MSG653", resourceCulture);
            }
        }
        
        internal static string MSG654 {
            get {
                return ResourceManager.GetString("MSG654", resourceCulture);
            }
        }
        
        internal static string MSG655 {
            get {
                return ResourceManager.GetString("MSG655", resourceCulture);
            }
        }
        
        internal static string MSG656 {
            get {
                return ResourceManager.GetString("MSG656", resourceCulture);
            }
        }
        
        internal static string MSG657 {
            get {
                return ResourceManager.GetString("MSG657", resourceCulture);
            }
        }
        
        internal static string MSG658 {
            get {
                return ResourceManager.GetString("MSG658", resourceCulture);
            }
        }
        
        internal static string MSG659 {
            get {
                return ResourceManager.GetString("MSG659", resourceCulture);
            }
        }
        
        internal static string MSG660 {
            get {
                return ResourceManager.GetString("MSG660", resourceCulture);
            }
        }
        
        internal static string MSG661 {
            get {
                return ResourceManager.GetString("MSG661", resourceCulture);
            }
        }
        
        internal static string MSG662 {
            get {
                return ResourceManager.GetString("MSG662", resourceCulture);
            }
        }
        
        internal static string MSG663 {
            get {
                return ResourceManager.GetString("MSG663", resourceCulture);
            }
        }
        
        internal static string MSG664 {
            get {
                return ResourceManager.GetString("MSG664", resourceCulture);
            }
        }
        
        internal static string MSG665 {
            get {
                return ResourceManager.GetString("MSG665", resourceCulture);
            }
        }
        
        internal static string MSG670 {
            get {
                return ResourceManager.GetString("MSG670", resourceCulture);
            }
        }
        
        internal static string MSG671 {
            get {
                return ResourceManager.GetString("MSG671", resourceCulture);
            }
        }
        
        internal static string MSG673 {
            get {
                return ResourceManager.GetString("MSG673", resourceCulture);
            }
        }
        
        internal static string MSG674 {
            get {
                return ResourceManager.GetString("MSG674", resourceCulture);
            }
        }
        
        internal static string MSG675 {
            get {
                return ResourceManager.GetString("MSG675", resourceCulture);
            }
        }
        
        internal static string MSG676 {
            get {
                return ResourceManager.GetString("MSG676", resourceCulture);
            }
        }
        
        internal static string MSG677 {
            get {
                return ResourceManager.GetString("MSG677", resourceCulture);
            }
        }
        
        internal static string MSG678 {
            get {
                return ResourceManager.GetString("MSG678", resourceCulture);
            }
        }
        
        internal static string MSG680 {
            get {
                return ResourceManager.GetString("MSG680", resourceCulture);
            }
        }
        
        internal static string MSG681 {
            get {
                return ResourceManager.GetString("MSG681", resourceCulture);
            }
        }
        
        internal static string MSG682 {
            get {
                return ResourceManager.GetString("MSG682", resourceCulture);
            }
        }
        
        internal static string MSG683 {
            get {
                return ResourceManager.GetString("MSG683", resourceCulture);
            }
        }
        
        internal static string MSG684 {
            get {
                return ResourceManager.GetString("MSG684", resourceCulture);
            }
        }
        
        internal static string MSG685 {
            get {
                return ResourceManager.GetString("MSG685", resourceCulture);
            }
        }
        
        internal static string MSG686 {
            get {
                return ResourceManager.GetString("MSG686", resourceCulture);
            }
        }
        
        internal static string MSG687 {
            get {
                return ResourceManager.GetString("MSG687", resourceCulture);
            }
        }
        
        internal static string MSG688 {
            get {
                return ResourceManager.GetString("MSG688", resourceCulture);
            }
        }
        
        internal static string MSG689 {
            get {
                return ResourceManager.GetString("MSG689", resourceCulture);
            }
        }
        
        internal static string MSG690 {
            get {
                return ResourceManager.GetString("MSG690", resourceCulture);
            }
        }
        
        internal static string MSG691 {
            get {
                return ResourceManager.GetString("MSG691", resourceCulture);
            }
        }
        
        internal static string MSG692 {
            get {
                return ResourceManager.GetString("MSG692", resourceCulture);
            }
        }
        
        internal static string MSG693 {
            get {
                return ResourceManager.GetString("MSG693", resourceCulture);
            }
        }
        
        internal static string MSG694 {
            get {
                return ResourceManager.GetString("MSG694", resourceCulture);
            }
        }
        
        internal static string MSG695 {
            get {
                return ResourceManager.GetString("MSG695", resourceCulture);
            }
        }
        
        internal static string MSG696 {
            get {
                return ResourceManager.GetString("MSG696", resourceCulture);
            }
        }
        
        internal static string MSG697 {
            get {
                return ResourceManager.GetString("MSG697", resourceCulture);
            }
        }
        
        internal static string MSG698 {
            get {
                return ResourceManager.GetString("MSG698", resourceCulture);
            }
        }
        
        internal static string MSG699 {
            get {
                return ResourceManager.GetString("MSG699", resourceCulture);
            }
        }
        
        internal static string MSG700 {
            get {
                return ResourceManager.GetString("MSG700", resourceCulture);
            }
        }
        
        internal static string MSG701 {
            get {
                return ResourceManager.GetString("MSG701", resourceCulture);
            }
        }
        
        internal static string MSG702 {
            get {
                return ResourceManager.GetString("MSG702", resourceCulture);
            }
        }
        
        internal static string MSG703 {
            get {
                return ResourceManager.GetString("MSG703", resourceCulture);
            }
        }
        
        internal static string MSG704 {
            get {
                return ResourceManager.GetString("MSG704", resourceCulture);
            }
        }
        
        internal static string MSG705 {
            get {
                return ResourceManager.GetString("MSG705", resourceCulture);
            }
        }
        
        internal static string MSG706 {
            get {
                return ResourceManager.GetString("MSG706", resourceCulture);
            }
        }
        
        internal static string MSG707 {
            get {
                return ResourceManager.GetString("MSG707", resourceCulture);
            }
        }
        
        internal static string MSG708 {
            get {
                return ResourceManager.GetString("MSG708", resourceCulture);
            }
        }
        
        internal static string MSG709 {
            get {
                return ResourceManager.GetString("MSG709", resourceCulture);
            }
        }
        
        internal static string MSG710 {
            get {
                return ResourceManager.GetString("MSG710", resourceCulture);
            }
        }
        
        internal static string MSG711 {
            get {
                return ResourceManager.GetString("MSG711", resourceCulture);
            }
        }
        
        internal static string MSG712 {
            get {
                return ResourceManager.GetString("MSG712", resourceCulture);
            }
        }
        
        internal static string MSG713 {
            get {
                return ResourceManager.GetString("MSG713", resourceCulture);
            }
        }
        
        internal static string MSG714 {
            get {
                return ResourceManager.GetString("MSG714", resourceCulture);
            }
        }
        
        internal static string MSG715 {
            get {
                return ResourceManager.GetString("MSG715", resourceCulture);
            }
        }
        
        internal static string MSG716 {
            get {
                return ResourceManager.GetString("MSG716", resourceCulture);
            }
        }
        
        internal static string MSG717 {
            get {
                return ResourceManager.GetString("MSG717", resourceCulture);
            }
        }
        
        internal static string MSG718 {
            get {
                return ResourceManager.GetString("MSG718", resourceCulture);
            }
        }
        
        internal static string MSG719 {
            get {
                return ResourceManager.GetString("MSG719", resourceCulture);
            }
        }
        
        internal static string MSG720 {
            get {
                return ResourceManager.GetString("MSG720", resourceCulture);
            }
        }
        
        internal static string MSG721 {
            get {
                return ResourceManager.GetString("MSG721", resourceCulture);
            }
        }
        
        internal static string MSG722 {
            get {
                return ResourceManager.GetString("MSG722", resourceCulture);
            }
        }
        
        internal static string MSG723 {
            get {
                return ResourceManager.GetString("MSG723", resourceCulture);
            }
        }
        
        internal static string MSG724 {
            get {
                return ResourceManager.GetString("MSG724", resourceCulture);
            }
        }
        
        internal static string MSG726 {
            get {
                return ResourceManager.GetString("MSG726", resourceCulture);
            }
        }
        
        internal static string MSG727 {
            get {
                return ResourceManager.GetString("MSG727", resourceCulture);
            }
        }
        
        internal static string MSG728 {
            get {
                return ResourceManager.GetString("MSG728", resourceCulture);
            }
        }
        
        internal static string MSG729 {
            get {
                return ResourceManager.GetString("MSG729", resourceCulture);
            }
        }
        
        internal static string MSG730 {
            get {
                return ResourceManager.GetString("MSG730", resourceCulture);
            }
        }
        
        internal static string MSG731 {
            get {
                return ResourceManager.GetString("MSG731", resourceCulture);
            }
        }
        
        internal static string MSG732 {
            get {
                return ResourceManager.GetString("MSG732", resourceCulture);
            }
        }
        
        internal static string MSG733 {
            get {
                return ResourceManager.GetString("MSG733", resourceCulture);
            }
        }
        
        internal static string MSG734 {
            get {
                return ResourceManager.GetString("MSG734", resourceCulture);
            }
        }
        
        internal static string MSG735 {
            get {
                return ResourceManager.GetString("MSG735", resourceCulture);
            }
        }
        
        internal static string MSG736 {
            get {
                return ResourceManager.GetString("MSG736", resourceCulture);
            }
        }
        
        internal static string MSG737 {
            get {
                return ResourceManager.GetString("MSG737", resourceCulture);
            }
        }
        
        internal static string MSG738 {
            get {
                return ResourceManager.GetString("MSG738", resourceCulture);
            }
        }
        
        internal static string MSG739 {
            get {
                return ResourceManager.GetString("MSG739", resourceCulture);
            }
        }
        
        internal static string MSG740 {
            get {
                return ResourceManager.GetString("MSG740", resourceCulture);
            }
        }
        
        internal static string MSG741 {
            get {
                return ResourceManager.GetString("MSG741", resourceCulture);
            }
        }
        
        internal static string MSG742 {
            get {
                return ResourceManager.GetString("MSG742", resourceCulture);
            }
        }
        
        internal static string MSG743 {
            get {
                return ResourceManager.GetString("MSG743", resourceCulture);
            }
        }
        
        internal static string MSG744 {
            get {
                return ResourceManager.GetString("MSG744", resourceCulture);
            }
        }
        
        internal static string MSG745 {
            get {
                return ResourceManager.GetString("MSG745", resourceCulture);
            }
        }
        
        internal static string MSG746 {
            get {
                return ResourceManager.GetString("MSG746", resourceCulture);
            }
        }
        
        internal static string MSG747 {
            get {
                return ResourceManager.GetString("MSG747", resourceCulture);
            }
        }
        
        internal static string MSG748 {
            get {
                return ResourceManager.GetString("MSG748", resourceCulture);
            }
        }
        
        internal static string MSG749 {
            get {
                return ResourceManager.GetString("MSG749", resourceCulture);
            }
        }
        
        internal static string MSG750 {
            get {
                return ResourceManager.GetString("MSG750", resourceCulture);
            }
        }
        
        internal static string MSG751 {
            get {
                return ResourceManager.GetString("MSG751", resourceCulture);
            }
        }
        
        internal static string MSG752 {
            get {
                return ResourceManager.GetString("MSG752", resourceCulture);
            }
        }
        
        internal static string MSG753 {
            get {
                return ResourceManager.GetString("MSG753", resourceCulture);
            }
        }
        
        internal static string MSG754 {
            get {
                return ResourceManager.GetString("MSG754", resourceCulture);
            }
        }
        
        internal static string MSG755 {
            get {
                return ResourceManager.GetString("MSG755", resourceCulture);
            }
        }
        
        internal static string MSG756 {
            get {
                return ResourceManager.GetString("MSG756", resourceCulture);
            }
        }
        
        internal static string MSG757 {
            get {
                return ResourceManager.GetString("MSG757", resourceCulture);
            }
        }
        
        internal static string MSG758 {
            get {
                return ResourceManager.GetString("MSG758", resourceCulture);
            }
        }
        
        internal static string MSG759 {
            get {
                return ResourceManager.GetString("MSG759", resourceCulture);
            }
        }
        
        internal static string MSG760 {
            get {
                return ResourceManager.GetString("MSG760", resourceCulture);
            }
        }
        
        internal static string MSG761 {
            get {
                return ResourceManager.GetString("MSG761", resourceCulture);
            }
        }
        
        internal static string MSG762 {
            get {
                return ResourceManager.GetString("MSG762", resourceCulture);
            }
        }
        
        internal static string MSG763 {
            get {
                return ResourceManager.GetString("MSG763", resourceCulture);
            }
        }
        
        internal static string MSG764 {
            get {
                return ResourceManager.GetString("MSG764", resourceCulture);
            }
        }
        
        internal static string MSG765 {
            get {
                return ResourceManager.GetString("MSG765", resourceCulture);
            }
        }
        
        internal static string MSG766 {
            get {
                return ResourceManager.GetString("MSG766", resourceCulture);
            }
        }
        
        internal static string MSG767 {
            get {
                return ResourceManager.GetString("MSG767", resourceCulture);
            }
        }
        
        internal static string MSG768 {
            get {
                return ResourceManager.GetString("MSG768", resourceCulture);
            }
        }
        
        internal static string MSG769 {
            get {
                return ResourceManager.GetString("MSG769", resourceCulture);
            }
        }
        
        internal static string MSG770 {
            get {
                return ResourceManager.GetString("MSG770", resourceCulture);
            }
        }
        
        internal static string MSG771 {
            get {
                return ResourceManager.GetString("MSG771", resourceCulture);
            }
        }
        
        internal static string MSG772 {
            get {
                return ResourceManager.GetString("MSG772", resourceCulture);
            }
        }
        
        internal static string MSG773 {
            get {
                return ResourceManager.GetString("MSG773", resourceCulture);
            }
        }
        
        internal static string MSG774 {
            get {
                return ResourceManager.GetString("MSG774", resourceCulture);
            }
        }
        
        internal static string MSG775 {
            get {
                return ResourceManager.GetString("MSG775", resourceCulture);
            }
        }
        
        internal static string MSG776 {
            get {
                return ResourceManager.GetString("MSG776", resourceCulture);
            }
        }
        
        internal static string MSG777 {
            get {
                return ResourceManager.GetString("MSG777", resourceCulture);
            }
        }
        
        internal static string MSG778 {
            get {
                return ResourceManager.GetString("MSG778", resourceCulture);
            }
        }
        
        internal static string MSG779 {
            get {
                return ResourceManager.GetString("MSG779", resourceCulture);
            }
        }
        
        internal static string MSG780 {
            get {
                return ResourceManager.GetString("MSG780", resourceCulture);
            }
        }
        
        internal static string MSG781 {
            get {
                return ResourceManager.GetString("MSG781", resourceCulture);
            }
        }
        
        internal static string MSG782 {
            get {
                return ResourceManager.GetString("MSG782", resourceCulture);
            }
        }
        
        internal static string MSG783 {
            get {
                return ResourceManager.GetString("MSG783", resourceCulture);
            }
        }
        
        internal static string MSG784 {
            get {
                return ResourceManager.GetString("MSG784", resourceCulture);
            }
        }
        
        internal static string MSG785 {
            get {
                return ResourceManager.GetString("MSG785", resourceCulture);
            }
        }
        
        internal static string MSG786 {
            get {
                return ResourceManager.GetString("MSG786", resourceCulture);
            }
        }
        
        internal static string MSG787 {
            get {
                return ResourceManager.GetString("MSG787", resourceCulture);
            }
        }
        
        internal static string MSG788 {
            get {
                return ResourceManager.GetString("MSG788", resourceCulture);
            }
        }
        
        internal static string MSG789 {
            get {
                return ResourceManager.GetString("MSG789", resourceCulture);
            }
        }
        
        internal static string MSG790 {
            get {
                return ResourceManager.GetString("MSG790", resourceCulture);
            }
        }
        
        internal static string MSG791 {
            get {
                return ResourceManager.GetString("MSG791", resourceCulture);
            }
        }
        
        internal static string MSG792 {
            get {
                return ResourceManager.GetString("MSG792", resourceCulture);
            }
        }
        
        internal static string MSG793 {
            get {
                return ResourceManager.GetString("MSG793", resourceCulture);
            }
        }
        
        internal static string MSG794 {
            get {
                return ResourceManager.GetString("MSG794", resourceCulture);
            }
        }
        
        internal static string MSG795 {
            get {
                return ResourceManager.GetString("MSG795", resourceCulture);
            }
        }
        
        internal static string MSG796 {
            get {
                return ResourceManager.GetString("MSG796", resourceCulture);
            }
        }
        
        internal static string MSG797 {
            get {
                return ResourceManager.GetString("MSG797", resourceCulture);
            }
        }
        
        internal static string MSG798 {
            get {
                return ResourceManager.GetString("MSG798", resourceCulture);
            }
        }
        
        internal static string MSG799 {
            get {
                return ResourceManager.GetString("MSG799", resourceCulture);
            }
        }
        
        internal static string MSG800 {
            get {
                return ResourceManager.GetString("MSG800", resourceCulture);
            }
        }
        
        internal static string MSG801 {
            get {
                return ResourceManager.GetString("MSG801", resourceCulture);
            }
        }
        
        internal static string MSG802 {
            get {
                return ResourceManager.GetString("MSG802", resourceCulture);
            }
        }
        
        internal static string MSG803 {
            get {
                return ResourceManager.GetString("MSG803", resourceCulture);
            }
        }
        
        internal static string MSG804 {
            get {
                return ResourceManager.GetString("MSG804", resourceCulture);
            }
        }
        
        internal static string MSG805 {
            get {
                return ResourceManager.GetString("MSG805", resourceCulture);
            }
        }
        
        internal static string MSG806 {
            get {
                return ResourceManager.GetString("MSG806", resourceCulture);
            }
        }
        
        internal static string MSG807 {
            get {
                return ResourceManager.GetString("MSG807", resourceCulture);
            }
        }
        
        internal static string MSG808 {
            get {
                return ResourceManager.GetString("MSG808", resourceCulture);
            }
        }
        
        internal static string MSG809 {
            get {
                return ResourceManager.GetString("MSG809", resourceCulture);
            }
        }
        
        internal static string MSG810 {
            get {
                return ResourceManager.GetString("MSG810", resourceCulture);
            }
        }
        
        internal static string MSG811 {
            get {
                return ResourceManager.GetString("MSG811", resourceCulture);
            }
        }
        
        internal static string MSG812 {
            get {
                return ResourceManager.GetString("MSG812", resourceCulture);
            }
        }
        
        internal static string MSG813 {
            get {
                return ResourceManager.GetString("MSG813", resourceCulture);
            }
        }
        
        internal static string MSG814 {
            get {
                return ResourceManager.GetString("MSG814", resourceCulture);
            }
        }
        
        internal static string MSG815 {
            get {
                return ResourceManager.GetString("MSG815", resourceCulture);
            }
        }
        
        internal static string MSG816 {
            get {
                return ResourceManager.GetString("MSG816", resourceCulture);
            }
        }
        
        internal static string MSG817 {
            get {
                return ResourceManager.GetString("MSG817", resourceCulture);
            }
        }
        
        internal static string MSG818 {
            get {
                return ResourceManager.GetString("MSG818", resourceCulture);
            }
        }
        
        internal static string MSG819 {
            get {
                return ResourceManager.GetString("MSG819", resourceCulture);
            }
        }
        
        internal static string MSG820 {
            get {
                return ResourceManager.GetString("MSG820", resourceCulture);
            }
        }
        
        internal static string MSG821 {
            get {
                return ResourceManager.GetString("MSG821", resourceCulture);
            }
        }
        
        internal static string MSG822 {
            get {
                return ResourceManager.GetString("MSG822", resourceCulture);
            }
        }
        
        internal static string MSG823 {
            get {
                return ResourceManager.GetString("MSG823", resourceCulture);
            }
        }
        
        internal static string MSG824 {
            get {
                return ResourceManager.GetString("MSG824", resourceCulture);
            }
        }
        
        internal static string MSG825 {
            get {
                return ResourceManager.GetString("MSG825", resourceCulture);
            }
        }
        
        internal static string MSG826 {
            get {
                return ResourceManager.GetString("MSG826", resourceCulture);
            }
        }
        
        internal static string MSG827 {
            get {
                return ResourceManager.GetString("MSG827", resourceCulture);
            }
        }
        
        internal static string MSG828 {
            get {
                return ResourceManager.GetString("MSG828", resourceCulture);
            }
        }
        
        internal static string MSG829 {
            get {
                return ResourceManager.GetString("MSG829", resourceCulture);
            }
        }
        
        internal static string MSG830 {
            get {
                return ResourceManager.GetString("MSG830", resourceCulture);
            }
        }
        
        internal static string MSG831 {
            get {
                return ResourceManager.GetString("MSG831", resourceCulture);
            }
        }
        
        internal static string MSG832 {
            get {
                return ResourceManager.GetString("MSG832", resourceCulture);
            }
        }
        
        internal static string MSG833 {
            get {
                return ResourceManager.GetString("MSG833", resourceCulture);
            }
        }
        
        internal static string MSG834 {
            get {
                return ResourceManager.GetString("MSG834", resourceCulture);
            }
        }
        
        internal static string MSG835 {
            get {
                return ResourceManager.GetString("MSG835", resourceCulture);
            }
        }
        
        internal static string MSG836 {
            get {
                return ResourceManager.GetString("MSG836", resourceCulture);
            }
        }
        
        internal static string MSG837 {
            get {
                return ResourceManager.GetString("MSG837", resourceCulture);
            }
        }
        
        internal static string MSG838 {
            get {
                return ResourceManager.GetString("MSG838", resourceCulture);
            }
        }
        
        internal static string MSG839 {
            get {
                return ResourceManager.GetString("MSG839", resourceCulture);
            }
        }
        
        internal static string MSG840 {
            get {
                return ResourceManager.GetString("MSG840", resourceCulture);
            }
        }
        
        internal static string MSG841 {
            get {
                return ResourceManager.GetString("MSG841", resourceCulture);
            }
        }
        
        internal static string MSG842 {
            get {
                return ResourceManager.GetString("MSG842", resourceCulture);
            }
        }
        
        internal static string MSG843 {
            get {
                return ResourceManager.GetString("MSG843", resourceCulture);
            }
        }
        
        internal static string MSG844 {
            get {
                return ResourceManager.GetString("MSG844", resourceCulture);
            }
        }
        
        internal static string MSG845 {
            get {
                return ResourceManager.GetString("MSG845", resourceCulture);
            }
        }
        
        internal static string MSG846 {
            get {
                return ResourceManager.GetString("MSG846", resourceCulture);
            }
        }
        
        internal static string MSG847 {
            get {
                return ResourceManager.GetString("MSG847", resourceCulture);
            }
        }
        
        internal static string MSG848 {
            get {
                return ResourceManager.GetString("MSG848", resourceCulture);
            }
        }
        
        internal static string MSG849 {
            get {
                return ResourceManager.GetString("MSG849", resourceCulture);
            }
        }
        
        internal static string MSG850 {
            get {
                return ResourceManager.GetString("MSG850", resourceCulture);
            }
        }
        
        internal static string MSG851 {
            get {
                return ResourceManager.GetString("MSG851", resourceCulture);
            }
        }
        
        internal static string MSG852 {
            get {
                return ResourceManager.GetString("MSG852", resourceCulture);
            }
        }
        
        internal static string MSG853 {
            get {
                return ResourceManager.GetString("MSG853", resourceCulture);
            }
        }
        
        internal static string MSG854 {
            get {
                return ResourceManager.GetString("MSG854", resourceCulture);
            }
        }
        
        internal static string MSG855 {
            get {
                return ResourceManager.GetString("MSG855", resourceCulture);
            }
        }
        
        internal static string MSG857 {
            get {
                return ResourceManager.GetString("MSG857", resourceCulture);
            }
        }
        
        internal static string MSG858 {
            get {
                return ResourceManager.GetString("MSG858", resourceCulture);
            }
        }
        
        internal static string MSG859 {
            get {
                return ResourceManager.GetString("MSG859", resourceCulture);
            }
        }
        
        internal static string MSG860 {
            get {
                return ResourceManager.GetString("MSG860", resourceCulture);
            }
        }
        
        internal static string MSG861 {
            get {
                return ResourceManager.GetString("MSG861", resourceCulture);
            }
        }
        
        internal static string MSG862 {
            get {
                return ResourceManager.GetString("MSG862", resourceCulture);
            }
        }
        
        internal static string MSG863 {
            get {
                return ResourceManager.GetString("MSG863", resourceCulture);
            }
        }
        
        internal static string MSG864 {
            get {
                return ResourceManager.GetString("MSG864", resourceCulture);
            }
        }
        
        internal static string MSG865 {
            get {
                return ResourceManager.GetString("MSG865", resourceCulture);
            }
        }
        
        internal static string MSG866 {
            get {
                return ResourceManager.GetString("MSG866", resourceCulture);
            }
        }
        
        internal static string MSG867 {
            get {
                return ResourceManager.GetString("MSG867", resourceCulture);
            }
        }
        
        internal static string MSG868 {
            get {
                return ResourceManager.GetString("MSG868", resourceCulture);
            }
        }
        
        internal static string MSG869 {
            get {
                return ResourceManager.GetString("MSG869", resourceCulture);
            }
        }
        
        internal static string MSG870 {
            get {
                return ResourceManager.GetString("MSG870", resourceCulture);
            }
        }
        
        internal static string MSG871 {
            get {
                return ResourceManager.GetString("MSG871", resourceCulture);
            }
        }
        
        internal static string MSG872 {
            get {
                return ResourceManager.GetString("MSG872", resourceCulture);
            }
        }
        
        internal static string MSG873 {
            get {
                return ResourceManager.GetString("MSG873", resourceCulture);
            }
        }
        
        internal static string MSG874 {
            get {
                return ResourceManager.GetString("MSG874", resourceCulture);
            }
        }
        
        internal static string MSG875 {
            get {
                return ResourceManager.GetString("MSG875", resourceCulture);
            }
        }
        
        internal static string MSG876 {
            get {
                return ResourceManager.GetString("MSG876", resourceCulture);
            }
        }
        
        internal static string MSG877 {
            get {
                return ResourceManager.GetString("MSG877", resourceCulture);
            }
        }
        
        internal static string MSG878 {
            get {
                return ResourceManager.GetString("MSG878", resourceCulture);
            }
        }
        
        internal static string MSG879 {
            get {
                return ResourceManager.GetString("MSG879", resourceCulture);
            }
        }
        
        internal static string MSG880 {
            get {
                return ResourceManager.GetString("MSG880", resourceCulture);
            }
        }
        
        internal static string MSG881 {
            get {
                return ResourceManager.GetString("MSG881", resourceCulture);
            }
        }
        
        internal static string MSG882 {
            get {
                return ResourceManager.GetString("MSG882", resourceCulture);
            }
        }
        
        internal static string MSG883 {
            get {
                return ResourceManager.GetString("MSG883", resourceCulture);
            }
        }
        
        internal static string MSG884 {
            get {
                return ResourceManager.GetString("MSG884", resourceCulture);
            }
        }
        
        internal static string MSG885 {
            get {
                return ResourceManager.GetString("MSG885", resourceCulture);
            }
        }
        
        internal static string MSG886 {
            get {
                return ResourceManager.GetString("MSG886", resourceCulture);
            }
        }
        
        internal static string MSG887 {
            get {
                return ResourceManager.GetString("MSG887", resourceCulture);
            }
        }
        
        internal static string MSG888 {
            get {
                return ResourceManager.GetString("MSG888", resourceCulture);
            }
        }
        
        internal static string MSG889 {
            get {
                return ResourceManager.GetString("MSG889", resourceCulture);
            }
        }
        
        internal static string MSG890 {
            get {
                return ResourceManager.GetString("MSG890", resourceCulture);
            }
        }
        
        internal static string MSG900 {
            get {
                return ResourceManager.GetString("MSG900", resourceCulture);
            }
        }
        
        internal static string MSG901 {
            get {
                return ResourceManager.GetString("MSG901", resourceCulture);
            }
        }
        
        internal static string MSG902 {
            get {
                return ResourceManager.GetString("MSG902", resourceCulture);
            }
        }
        
        internal static string MSG903 {
            get {
                return ResourceManager.GetString("MSG903", resourceCulture);
            }
        }
        
        internal static string MSG904 {
            get {
                return ResourceManager.GetString("MSG904", resourceCulture);
            }
        }
        
        internal static string MSG905 {
            get {
                return ResourceManager.GetString("MSG905", resourceCulture);
            }
        }
        
        internal static string MSG906 {
            get {
                return ResourceManager.GetString("MSG906", resourceCulture);
            }
        }
        
        internal static string MSG907 {
            get {
                return ResourceManager.GetString("MSG907", resourceCulture);
            }
        }
        
        internal static string MSG908 {
            get {
                return ResourceManager.GetString("MSG908", resourceCulture);
            }
        }
        
        internal static string MSG909 {
            get {
                return ResourceManager.GetString("MSG909", resourceCulture);
            }
        }
        
        internal static string MSG910 {
            get {
                return ResourceManager.GetString("MSG910", resourceCulture);
            }
        }
        
        internal static string MSG911 {
            get {
                return ResourceManager.GetString("MSG911", resourceCulture);
            }
        }
        
        internal static string MSG912 {
            get {
                return ResourceManager.GetString("MSG912", resourceCulture);
            }
        }
        
        internal static string MSG913 {
            get {
                return ResourceManager.GetString("MSG913", resourceCulture);
            }
        }
        
        internal static string MSG914 {
            get {
                return ResourceManager.GetString("MSG914", resourceCulture);
            }
        }
        
        internal static string MSG915 {
            get {
                return ResourceManager.GetString("MSG915", resourceCulture);
            }
        }
        
        internal static string MSG916 {
            get {
                return ResourceManager.GetString("MSG916", resourceCulture);
            }
        }
        
        internal static string MSG917 {
            get {
                return ResourceManager.GetString("MSG917", resourceCulture);
            }
        }
        
        internal static string MSG918 {
            get {
                return ResourceManager.GetString("MSG918", resourceCulture);
            }
        }
        
        internal static string MSG919 {
            get {
                return ResourceManager.GetString("MSG919", resourceCulture);
            }
        }
        
        internal static string MSG920 {
            get {
                return ResourceManager.GetString("MSG920", resourceCulture);
            }
        }
        
        internal static string MSG921 {
            get {
                return ResourceManager.GetString("MSG921", resourceCulture);
            }
        }
        
        internal static string MSG922 {
            get {
                return ResourceManager.GetString("MSG922", resourceCulture);
            }
        }
        
        internal static string MSG923 {
            get {
                return ResourceManager.GetString("MSG923", resourceCulture);
            }
        }
    }
}
