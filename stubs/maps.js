// Stand-in for the Google Maps script: keeps the map's centre and the marker's position and shows them as text; it cannot geocode.
var google = { maps: {
    LatLng: function (lat, lng) { this.lat = function () { return lat; }; this.lng = function () { return lng; }; },
    Map: function (div, options) {
        this.show = function () { div.textContent = 'Map centre: ' + this.center.lat() + ', ' + this.center.lng() + (this.marker ? '; marker: ' + this.marker.lat() + ', ' + this.marker.lng() : ''); };
        this.getCenter = function () { return this.center; };
        this.setCenter = function (position) { this.center = position; this.show(); };
        this.setCenter(options.center);
    },
    Marker: function (options) {
        this.setPosition = function (position) { options.map.marker = position; options.map.show(); };
        this.setPosition(options.position);
    },
    Geocoder: function () { this.geocode = function (request, callback) { callback([], google.maps.GeocoderStatus.ZERO_RESULTS); }; },
    GeocoderStatus: { OK: 'OK', ZERO_RESULTS: 'ZERO_RESULTS' }
} };
