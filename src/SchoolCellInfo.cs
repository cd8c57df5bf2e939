/// <summary>
/// One choice in the school select box: a grade, a region or a school, with the id sent to the
/// server and the name shown.
/// </summary>
public class SchoolCellInfo {
	public string Id;
	public string FieldName;

	public SchoolCellInfo(string id, string fieldName) {
		Id = id;
		FieldName = fieldName;
	}
}
