/*
 * Wraps the save list as the single object written to the save file.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

[SerializableAttribute]
public class SerializeObject {
	
	public List<SaveDataModel> saveDataList;
}
