using System.Runtime.CompilerServices;

// DataNetStrings and VelmeRixStrings are internal; the tests read them directly.
[assembly: InternalsVisibleTo("Tests")]
