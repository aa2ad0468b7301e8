/*
 * Keeps colour definitions behind a private constructor; each startSession call replaces them with
 * a new ColourDataDefs.
 */
using SoshiLibs.Generic;

public class DataDefsManager : BaseSingleton<DataDefsManager>
{
    private DataDefsManager(){}

    public ColourDataDefs colourDefs;

    public void startSession()
    {
        colourDefs = new ColourDataDefs();
    }
}
