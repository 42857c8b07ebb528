using System.Runtime.CompilerServices;

// The tests drive the internal forms and settings of CFR.
[assembly: InternalsVisibleTo("Tests")]
// The DatPass program opens the internal administration forms.
[assembly: InternalsVisibleTo("DatPass")]
