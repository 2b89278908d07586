/*
 * Holds an empty static hook for layout setup; InitLayout does nothing.
 */
using UnityEngine;

public class LayoutManager {

    static public void InitLayout(){
        
    }

}
