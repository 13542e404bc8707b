<%@ Page Language="C#" MasterPageFile="~/Site.master" AutoEventWireup="true" CodeBehind="Masters_Landmarks.aspx.cs" Inherits="Masters_Landmarks" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
    <asp:SiteMapPath ID="site" runat="server" />
    <script type="text/javascript">
        var map, marker;
        function field(id) { return document.getElementById('ctl00_BodyContentPH_' + id); }
        function loadMapControl() {
            if (!window.google) return;
            map = new google.maps.Map(document.getElementById('map'), { zoom: 12, center: new google.maps.LatLng(0, 0) });
            marker = new google.maps.Marker({ map: map, position: map.getCenter() });
            showControls(field('ddlType').selectedIndex);
        }
        function showControls(index) {
            document.getElementById('addr').style.display = index == 0 ? '' : 'none';
            document.getElementById('ltlng').style.display = index == 1 ? '' : 'none';
        }
        function SetCenter() {
            var position = new google.maps.LatLng(parseFloat(field('txtlat').value), parseFloat(field('txtlong').value));
            map.setCenter(position);
            marker.setPosition(position);
        }
        function showAddress() {
            if (field('ddlType').selectedIndex == 1) return SetCenter();
            var address = ['txtstreet', 'txtcity', 'txtstate', 'txtCountry'].map(function (id) { return field(id).value; }).join(', ');
            new google.maps.Geocoder().geocode({ address: address }, function (results, status) {
                if (status != google.maps.GeocoderStatus.OK) return alert('Address not found: ' + status);
                field('txtlat').value = results[0].geometry.location.lat();
                field('txtlong').value = results[0].geometry.location.lng();
                SetCenter();
            });
        }
        function selectRows() {
            var ids = [], boxes = document.querySelectorAll('input[id$=_chkSelect]:checked');
            for (var i = 0; i < boxes.length; i++) ids.push(boxes[i].value);
            field('hdnSelectRow').value = ids.join(',');
        }
    </script>
    <asp:UpdatePanel ID="updPanel" runat="server" UpdateMode="Conditional">
        <ContentTemplate>
            <table>
                <tr><td><asp:Label ID="lblfenchType" runat="server" /> *</td><td><asp:DropDownList ID="ddlType" runat="server" onchange="showControls(this.selectedIndex)" /></td></tr>
                <tr><td><asp:Label ID="lblLocat" runat="server" /> *</td><td><asp:TextBox ID="txtLocationName" runat="server" /></td></tr>
                <tr><td>Radius</td><td><asp:TextBox ID="txtRadius" runat="server" /></td></tr>
                <tr><td><asp:Label ID="lblDescript" runat="server" /></td><td><asp:TextBox ID="txtLocationDesc" runat="server" /></td></tr>
                <tbody id="addr"><tr><td><asp:Label ID="lblAddress" runat="server" /> *</td><td>
                    <asp:TextBox ID="txtstreet" runat="server" placeholder="Street" /> <asp:TextBox ID="txtcity" runat="server" placeholder="City" />
                    <asp:TextBox ID="txtstate" runat="server" placeholder="State" /> <asp:TextBox ID="txtCountry" runat="server" placeholder="Country" /></td></tr></tbody>
                <tbody id="ltlng" style="display:none"><tr><td><asp:Label ID="lbllatelng" runat="server" /> *</td><td>
                    <asp:TextBox ID="txtlat" runat="server" placeholder="Latitude" /> <asp:TextBox ID="txtlong" runat="server" placeholder="Longitude" /></td></tr></tbody>
            </table>
            <asp:Button ID="btnAddress" runat="server" OnClick="btnAddress_Click" UseSubmitBehavior="false" />
            <asp:LinkButton ID="lnkbtnSave" runat="server" OnClick="lnkbtnSave_Click" />
            <asp:LinkButton ID="lnkbtnDelete" runat="server" OnClick="lnkbtnDelete_Click" OnClientClick="selectRows()" Text="Delete" />
            <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" UseSubmitBehavior="false" />
            <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
            <asp:HiddenField ID="hdnSelectRow" runat="server" />
            <dx:ASPxGridView ID="grvLandmarks" runat="server" KeyFieldName="id" OnHtmlRowCreated="grvLandmarks_HtmlRowCreated">
                <Columns>
                    <dx:GridViewDataColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("id") %>' /></DataItemTemplate></dx:GridViewDataColumn>
                    <dx:GridViewDataColumn FieldName="Options" Caption="Type" />
                    <dx:GridViewDataColumn FieldName="LocationName" Caption="Location Name" />
                    <dx:GridViewDataColumn FieldName="Radius" Caption="Radius" />
                    <dx:GridViewDataColumn FieldName="Description" Caption="Description" />
                    <dx:GridViewDataColumn FieldName="Address" Caption="Address" />
                    <dx:GridViewDataColumn FieldName="City" Caption="City" />
                    <dx:GridViewDataColumn FieldName="State" Caption="State" />
                    <dx:GridViewDataColumn FieldName="Country" Caption="Country" />
                    <dx:GridViewDataColumn FieldName="latitude" Caption="Latitude" />
                    <dx:GridViewDataColumn FieldName="longitude" Caption="Longitude" />
                    <dx:GridViewDataColumn FieldName="CreatedBy" Caption="Created By" />
                    <dx:GridViewDataColumn><DataItemTemplate><asp:LinkButton ID="ibEdit" runat="server" Text="Edit" CommandArgument='<%# Eval("id") %>' OnClick="ibEdit_Click" /></DataItemTemplate></dx:GridViewDataColumn>
                    <dx:GridViewDataColumn><DataItemTemplate><asp:LinkButton ID="ibDelete" runat="server" Text="Delete" CommandArgument='<%# Eval("id") %>' OnClick="ibDelete_Click" OnClientClick="return confirm('Delete this location?');" /></DataItemTemplate></dx:GridViewDataColumn>
                </Columns>
            </dx:ASPxGridView>
        </ContentTemplate>
    </asp:UpdatePanel>
    <div id="map" style="width:400px;height:200px;border:1px solid gray"></div>
</asp:Content>
