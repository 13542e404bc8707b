/*
 * Keeps the landmarks table through DataAccess, with one SQL statement per method and positional
 * parameters. The other methods check whether a name is taken, save a landmark, list landmarks,
 * delete by a list of ids and count a landmark's uses in employee_landmarks.
 */
using System.Data;
using BusinessAccessLayer;

public class Geofencing
{
    /// <summary>
    /// The name must match locationname exactly; the result is true when at least one row already
    /// has that name.
    /// </summary>
    public bool CheckDuplicateLandmarkName(string name)
    {
        return DataAccess.Count("select count(*) from landmarks where locationname = ?", name) > 0;
    }

    public void InsertGeoLocationDetails(string type, string name, int radius, string description, string street, string city, string state, string country, string latitude, string longitude, string createdBy, string mode, long id)
    {
        // Any mode other than "I" updates the row with the given id. An insert ignores id and
        // stores createdBy, while an update leaves createdby as it was.
        if (mode == "I")
            DataAccess.Execute("insert into landmarks (options, locationname, radius, description, address, city, state, country, latitude, longitude, createdby) values (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                type, name, radius, description, street, city, state, country, latitude, longitude, createdBy);
        else
            DataAccess.Execute("update landmarks set options = ?, locationname = ?, radius = ?, description = ?, address = ?, city = ?, state = ?, country = ?, latitude = ?, longitude = ? where id = ?",
                type, name, radius, description, street, city, state, country, latitude, longitude, id);
    }

    public DataSet GetLandmarkDetails(int id)
    {
        // An id of 0 matches every row, because 0 is then in (0, id); any other id, such as 5,
        // matches only the row where 5 is in (0, 5).
        return DataAccess.GetDataSet("select * from landmarks where ? in (0, id) order by id", id);
    }

    public void DeleteGEOLocationDetails(string ids)
    {
        // The ids arrive as one string such as "3,8"; PostgreSQL's string_to_array and the int[]
        // cast turn it into an array for = any.
        DataAccess.Execute("delete from landmarks where id = any (string_to_array(?, ',')::int[])", ids);
    }

    public int CheckGEOLocationUtilization(long id)
    {
        return DataAccess.Count("select count(*) from employee_landmarks where landmark_id = ?", id);
    }
}
